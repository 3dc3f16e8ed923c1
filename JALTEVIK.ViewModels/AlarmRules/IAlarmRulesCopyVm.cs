namespace JALTEVIK.ViewModels.AlarmRules
{
    public interface IAlarmRulesCopyVm
    {
    }
}
