/*
 * Declares an empty view model class that implements IAddDeviceViewModel.
 */
namespace JALTEVIK.ViewModels
{
    public class AddDeviceViewModel : IAddDeviceViewModel
    {
    }
}
