/*
 * Empty class that implements ISystemSettingsViewModel and adds no members.
 */
using JALTEVIK.ViewModels.SystemTab.Interface;

namespace JALTEVIK.ViewModels.SystemTab
{
    public class SystemSettingsViewModel : ISystemSettingsViewModel
    {
    }
}
