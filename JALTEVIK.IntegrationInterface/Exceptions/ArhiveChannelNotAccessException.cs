/*
 * Exception whose Code property returns MessageError.ArhiveChannelNotAccess converted to an int,
 * which is 403 in the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class ArhiveChannelNotAccessException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.ArhiveChannelNotAccess;
            }
        }
    }
}
