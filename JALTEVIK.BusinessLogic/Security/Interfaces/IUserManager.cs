/*
 * Declares an interface with no members, so implementing it requires no code.
 */
namespace JALTEVIK.BusinessLogic.Security.Interfaces
{
    public interface IUserManager
    {
    }
}
