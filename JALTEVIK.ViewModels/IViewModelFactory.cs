/*
 * Declares an interface with no members for the view model factory.
 */
namespace JALTEVIK.ViewModels
{
    public interface IViewModelFactory
    {
    }
}
