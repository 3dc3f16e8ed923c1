/*
 * Sealed exception for a device that is being deleted; its Code property casts
 * MessageError.PerimeterDeviceIsDeleting to int, giving 301 as defined in the enum.
 */
using JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum;

namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Устройство на удалении
    /// </summary>
    public sealed class PerimeterDeviceIsDeletingException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) MessageError.PerimeterDeviceIsDeleting;
            }
        }
    }
}
