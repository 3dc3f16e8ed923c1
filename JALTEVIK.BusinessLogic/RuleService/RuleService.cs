// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
namespace JALTEVIK.BusinessLogic.RuleService
{
    public class RuleService : IRuleService
    {
        public void Load() { throw new NotImplementedException(); }
    }
}
