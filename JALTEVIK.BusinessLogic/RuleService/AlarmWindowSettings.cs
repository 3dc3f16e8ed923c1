namespace JALTEVIK.BusinessLogic.RuleService
{
    public class AlarmWindowSettings : IAlarmWindowSettings
    {
    }
}
