/*
 * Declares an interface with no members for the add-device view model.
 */
namespace JALTEVIK.ViewModels
{
    public interface IAddDeviceViewModel
    {
    }
}
