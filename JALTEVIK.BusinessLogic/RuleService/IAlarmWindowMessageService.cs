namespace JALTEVIK.BusinessLogic.RuleService
{
    public interface IAlarmWindowMessageService
    {
    }
}
