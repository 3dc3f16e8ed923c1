namespace JALTEVIK.BusinessLogic.RuleService
{
    public interface IAlarmWindowSettings
    {
    }
}
