/*
 * Exception for a stream that was not found; its Code property casts MessageError.StreamNotFound
 * to int, giving 308 from the enum.
 */
using JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum;

namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>Поток не найден</summary>
    public class StreamNotFoundException : IntegrationBaseException
    {
        /// <summary>Код ошибки</summary>
        public override int Code
        {
            get
            {
                return (int) MessageError.StreamNotFound;
            }
        }
    }
}
