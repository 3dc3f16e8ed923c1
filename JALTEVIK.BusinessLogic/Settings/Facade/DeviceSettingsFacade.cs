/*
 * Declares a class that implements IDeviceSettingsFacade and adds no members.
 */
namespace JALTEVIK.BusinessLogic.Settings.Facade
{
    public class DeviceSettingsFacade : IDeviceSettingsFacade
    {
    }
}
