/*
 * Exception whose Code property returns MessageError.DeviceNotFound as an int, which is 306 in the
 * enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class DeviceNotFoundException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.DeviceNotFound;
            }
        }
    }
}
