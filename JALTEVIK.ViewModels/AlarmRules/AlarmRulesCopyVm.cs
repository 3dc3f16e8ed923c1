namespace JALTEVIK.ViewModels.AlarmRules
{
    public class AlarmRulesCopyVm : IAlarmRulesCopyVm
    {
    }
}
