using JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum;

namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Устройство в состоянии соединения
    /// </summary>
    public sealed class PerimeterDeviceIsConnectingException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                // Reports PerimeterDeviceIsConnecting (302), which corresponds to
                // DeviceStatus.Connecting on the device.
                return (int) MessageError.PerimeterDeviceIsConnecting;
            }
        }
    }
}
