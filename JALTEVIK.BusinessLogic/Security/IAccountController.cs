namespace JALTEVIK.BusinessLogic.Security
{
    public interface IAccountController
    {
    }
}
