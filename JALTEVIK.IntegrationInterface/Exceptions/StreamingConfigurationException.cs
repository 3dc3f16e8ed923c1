/*
 * Exception whose Code property returns MessageError.StreamingAdressNotFound converted to an int,
 * which is 801 in the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class StreamingConfigurationException:IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.StreamingAdressNotFound;
            }
        }
    }
}
