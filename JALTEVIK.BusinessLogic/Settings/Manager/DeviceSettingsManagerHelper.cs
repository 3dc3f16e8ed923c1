/*
 * Declares a class with no members, fields or behaviour of its own.
 */
namespace JALTEVIK.BusinessLogic.Settings.Manager
{
    public class DeviceSettingsManagerHelper
    {
    }
}
