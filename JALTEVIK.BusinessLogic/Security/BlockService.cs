using JALTEVIK.BusinessLogic.Security.Interfaces;

namespace JALTEVIK.BusinessLogic.Security
{
    public class BlockService : IBlockService
    {
    }
}
