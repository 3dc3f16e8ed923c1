/*
 * Exception whose Code property returns MessageError.ChannelNotFound as an int, which is 307 in
 * the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class ChannelNotFoundException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.ChannelNotFound;
            }
        }
    }
}
