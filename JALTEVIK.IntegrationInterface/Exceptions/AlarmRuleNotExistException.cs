/*
 * Exception whose Code property returns MessageError.AlarmRulesNotExist as an int, which is 702 in
 * the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class AlarmRuleNotExistException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int)XmlSchemas.MessageEnum.MessageError.AlarmRulesNotExist;
            }
        }
    }
}
