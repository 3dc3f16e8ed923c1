/*
 * Declares an interface with no members for the user view model.
 */
namespace JALTEVIK.ViewModels.Security.Interface
{
    public interface IUserViewModel
    {
    }
}
