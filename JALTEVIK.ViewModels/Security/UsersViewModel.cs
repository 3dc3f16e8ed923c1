/*
 * Declares the users list view model as a class with no members.
 */
using JALTEVIK.ViewModels.Security.Interface;

namespace JALTEVIK.ViewModels.Security
{
    public class UsersViewModel : IUsersViewModel
    {
    }
}
