/*
 * Sealed exception whose Code property returns MessageError.ArhiveRecordingIsError as an int,
 * which is 401 in the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public sealed class ArhiveRecordingIsErrorException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.ArhiveRecordingIsError;
            }
        }
    }
}
