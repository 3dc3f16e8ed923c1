namespace JALTEVIK.BusinessLogic.RuleService
{
    public class RuleService : IRuleService
    {
    }
}
