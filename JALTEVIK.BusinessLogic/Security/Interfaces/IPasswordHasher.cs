namespace JALTEVIK.BusinessLogic.Security.Interfaces
{
    public interface IPasswordHasher
    {
    }
}
