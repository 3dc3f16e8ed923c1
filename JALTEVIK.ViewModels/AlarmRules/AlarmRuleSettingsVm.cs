/*
 * Declares an empty view model class that implements IAlarmRuleSettingsVm.
 */
namespace JALTEVIK.ViewModels.AlarmRules
{
    public class AlarmRuleSettingsVm : IAlarmRuleSettingsVm
    {
    }
}
