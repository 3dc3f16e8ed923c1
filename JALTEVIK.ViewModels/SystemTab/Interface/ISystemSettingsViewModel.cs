/*
 * Empty interface with no members; SystemSettingsViewModel is its implementation.
 */
namespace JALTEVIK.ViewModels.SystemTab.Interface
{
    public interface ISystemSettingsViewModel
    {
    }
}
