/*
 * Sealed exception for a device that has been deleted; its Code property casts
 * MessageError.PerimeterDeviceIsDeleted to int, giving 300 as defined in the enum.
 */
using JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum;

namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Устройство удалено
    /// </summary>
    public sealed class PerimeterDeviceIsDeletedException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) MessageError.PerimeterDeviceIsDeleted;
            }
        }
    }
}
