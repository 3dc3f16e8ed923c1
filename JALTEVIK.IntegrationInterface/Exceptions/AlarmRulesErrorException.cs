/*
 * Exception whose Code property returns MessageError.AlarmRulesError as an int, which is 701 in
 * the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class AlarmRulesErrorException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.AlarmRulesError;
            }
        }
    }
}
