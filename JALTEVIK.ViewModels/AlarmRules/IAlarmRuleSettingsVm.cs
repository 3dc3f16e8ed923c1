/*
 * Declares an empty interface for the alarm rule settings view model.
 */
namespace JALTEVIK.ViewModels.AlarmRules
{
    public interface IAlarmRuleSettingsVm
    {
    }
}
