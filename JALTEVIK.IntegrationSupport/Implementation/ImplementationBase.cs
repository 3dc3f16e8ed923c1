/*
 * Serves as the base for the integration operations. It gives each subclass a logger and resolves
 * a device channel from the system perimeter. Every case where the channel cannot be used is
 * turned into its own perimeter exception.
 */
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.IntegrationSupport.Implementation
{
    public abstract class ImplementationBase
    {
        protected readonly LoggerHelper _loggerHelper = new LoggerHelper();

        /// <summary>
        /// Получить канал
        /// </summary>
        /// <param name="deviceGuid"></param>
        /// <param name="channelNumber"></param>
        /// <returns></returns>
        protected static IChannel GetChannel(System.Guid deviceGuid, int channelNumber)
        {
            // The order decides which error is reported: a deleting or deleted device comes before
            // a missing channel, and the connection status is checked only after both lookups
            // succeed.
            IDevice device = GetDevice(deviceGuid);

            IChannel channel = GetChannelInternal(deviceGuid, channelNumber);

            CheckStatus(device);

            return channel;
        }

        private static IChannel GetChannelInternal(System.Guid deviceGuid, int channelNumber)
        {
            var channel = IoCServiceHelper.SystemPerimeter.GetChannel(deviceGuid, channelNumber, false);

            if (channel == null)
            {
                throw new PerimeterChannelIsErrorException();
            }

            return channel;
        }

        private static IDevice GetDevice(System.Guid deviceGuid)
        {
            // A device returned by the lookup with the flag true is reported as being deleted;
            // only when that lookup finds nothing is the lookup repeated with false.
            IDevice device = IoCServiceHelper.SystemPerimeter.GetDevice(deviceGuid, true);
            if (device != null)
            {
                throw new PerimeterDeviceIsDeletingException();
            }

            device = IoCServiceHelper.SystemPerimeter.GetDevice(deviceGuid, false);
            if (device == null)
            {
                throw new PerimeterDeviceIsDeletedException();
            }

            return device;
        }

        private static void CheckStatus(IDevice device)
        {
            // Disconnected and Connecting throw; Connected and any other status, Disconnecting
            // included, return without error.
            switch (device.Status)
            {
                case DeviceStatuses.Disconnected:
                    throw new PerimeterDeviceIsErrorException();

                case DeviceStatuses.Connecting:
                    throw new PerimeterDeviceIsConnectingException();

                case DeviceStatuses.Connected:
                    return;
            }
        }
    }
}
