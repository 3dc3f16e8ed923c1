namespace JALTEVIK.BusinessLogic.Security
{
    public class AccountController : IAccountController
    {
    }
}
