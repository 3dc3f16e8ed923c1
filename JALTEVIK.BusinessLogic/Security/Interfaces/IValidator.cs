/*
 * Declares a generic interface with no members, so implementing it for any T adds nothing.
 */
namespace JALTEVIK.BusinessLogic.Security.Interfaces
{
    public interface IValidator<T>
    {
    }
}
