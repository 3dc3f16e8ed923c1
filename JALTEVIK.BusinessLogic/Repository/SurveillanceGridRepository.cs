using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository
{
    public class SurveillanceGridRepository : IRepository<ISurveillanceGrid>
    {
    }
}
