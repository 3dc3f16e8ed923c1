/*
 * Exception whose Code property returns MessageError.ArchivePacketNotReady converted to an int,
 * which is 405 in the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class ArchivePacketNotReadyException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.ArchivePacketNotReady;
            }
        }
    }
}
