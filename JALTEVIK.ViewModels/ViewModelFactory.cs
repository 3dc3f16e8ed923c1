/*
 * Empty class that implements IViewModelFactory and adds no members.
 */
namespace JALTEVIK.ViewModels
{
    public class ViewModelFactory : IViewModelFactory
    {
    }
}
