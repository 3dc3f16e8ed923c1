namespace JALTEVIK.BusinessLogic.RuleService
{
    public interface IRuleService
    {
    }
}
