namespace JALTEVIK.BusinessLogic.RuleService
{
    public class AlarmWindowMessageService : IAlarmWindowMessageService
    {
    }
}
