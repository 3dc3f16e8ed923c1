using JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum;

namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Устройство в состоянии ошибки
    /// </summary>
    public sealed class PerimeterDeviceIsErrorException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            // Reports PerimeterDeviceIsError (303), which corresponds to DeviceStatus.Error rather
            // than the channel code 304.
            get { return (int) MessageError.PerimeterDeviceIsError; }
        }
    }
}
