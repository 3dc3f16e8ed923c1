/*
 * Converts the device status kept by the entities layer into the DeviceStatus reported to
 * integration clients, for example in the perimeter document.
 */
using JALTEVIK.IntegrationInterface.XmlSchemas;

namespace JALTEVIK.IntegrationSupport.Helpers
{
    public static class ExtensionHelper
    {
        /// <summary>
        /// Конвертер состояние устройства
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static DeviceStatus ConvertTo(this Entities.DeviceOriented.DeviceStatuses status)
        {
            DeviceStatus statusOut = DeviceStatus.CONNECTING;

            switch (status)
            {
                case Entities.DeviceOriented.DeviceStatuses.Connecting:
                    statusOut = DeviceStatus.CONNECTING;
                    break;
                case Entities.DeviceOriented.DeviceStatuses.Connected:
                    statusOut = DeviceStatus.ONLINE;
                    break;

                // Both Disconnecting and Disconnected report as OFFLINE, so a client cannot tell a
                // device that is disconnecting from one that is already gone.
                case Entities.DeviceOriented.DeviceStatuses.Disconnecting:
                case Entities.DeviceOriented.DeviceStatuses.Disconnected:
                    statusOut = DeviceStatus.OFFLINE;
                    break;

                // Any other value reports as ONLINE; every branch assigns, so the CONNECTING given
                // at declaration is never the returned value.
                default:
                    statusOut = DeviceStatus.ONLINE;
                    break;
            }

            return statusOut;
        }
    }
}
