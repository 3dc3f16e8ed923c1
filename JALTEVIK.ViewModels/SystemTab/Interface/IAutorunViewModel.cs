/*
 * Empty interface with no members; AutorunViewModel is its implementation.
 */
namespace JALTEVIK.ViewModels.SystemTab.Interface
{
    public interface IAutorunViewModel
    {
    }
}
