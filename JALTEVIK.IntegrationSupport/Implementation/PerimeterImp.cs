/*
 * Builds the perimeter document for a client from the system perimeter. It lists every current
 * device and then every removed device, each with its channels, and gives each channel its video
 * streams with RTSP links. Any failure while building is logged under the request's session and
 * reported as PerimeterNotFoundedException, so no partial list is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.IntegrationSupport.Implementation
{
    public class PerimeterImp : ImplementationBase
    {
        public PerimeterOut GetPerimeter(PerimeterIn documentIn, PerimeterOut documentOut)
        {
            try
            {
                documentOut.Devices = GetDevices();
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                throw new PerimeterNotFoundedException();
            }

            return documentOut;
        }

        private List<Device> GetDevices()
        {
            var devices = new List<Device>();

            // Current devices come first with IsDeleted false, followed by removed devices with
            // IsDeleted true.
            devices.AddRange(IoCServiceHelper.SystemPerimeter.DeviceCollection.Select(device => CreateDevice(device, false)));
            devices.AddRange(IoCServiceHelper.SystemPerimeter.RemovedDeviceCollection.Select(device => CreateDevice(device, true)));
            
            return devices;
        }

        private Device CreateDevice(IDevice device, bool isDelete = false)
        {
            var deviceItem = new Device
            {
                Guid = device.DeviceGuid,
                Ip = device.IP,
                IsDeleted = isDelete,
                Name = device.Name,
                Status = device.Status.ConvertTo(),
                Vendor = (ushort) device.Vendor
            };

            // Channels are filled after the device item exists, because each channel copies the
            // device's already converted status.
            deviceItem.Channels = GetChannels(device, deviceItem);

            return deviceItem;
        }

        private List<IntegrationInterface.Channel> GetChannels(IDevice device, Device itemDevice)
        {
            var channels = new List<IntegrationInterface.Channel>();

            foreach (IChannel channel in device.Channels)
            {
                var channelItem = new IntegrationInterface.Channel();

                channelItem.Name = channel.Name;
                channelItem.Number = channel.ChannelNumber;
                // A channel has no status of its own here: a Connecting device, for example, gives
                // CONNECTING to all its channels.
                channelItem.Status = itemDevice.Status;
                channelItem.IsPtz = channel.PtzEnabled;
                channelItem.CountPresets = channel.MaxPresetIndex;
                channelItem.CountTemplateBypass = channel.MaxTourIndex;
                channelItem.Streams = GetStreams(channel);
                // The vendor comes from the channel's coupled device and is cast to ushort, as the
                // device vendor is.
                channelItem.Vendor = (ushort)channel.CoupledDevice.Vendor;

                channels.Add(channelItem);
            }

            return channels;
        }

        private List<Stream> GetStreams(IChannel channel)
        {
            var streams = new List<Stream>();

            // RTSP records are fetched once per channel and then matched to each stream by number.
            var rtsps = IoCServiceHelper.RepositoryManager.ChannelRtspRepository.FindByChannelId(channel.Id);

            foreach (IStream stream in channel.Streams)
            {
                int number;

                // Stream types map to zero-based numbers, FirstStream to 0 through FivesStream to
                // 4; any other type throws, which fails the whole perimeter request.
                switch (stream.StreamType)
                {
                    case StreamTypes.FirstStream:
                        number = 0;
                        break;
                    case StreamTypes.SecondStream:
                        number = 1;
                        break;
                    case StreamTypes.ThirdStream:
                        number = 2;
                        break;
                    case StreamTypes.FourthStream:
                        number = 3;
                        break;
                    case StreamTypes.FivesStream:
                        number = 4;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Example: a SecondStream gets number 1 and takes the link of the record whose
                // Number is 1; if there is no such record, Rtsp is an empty string, never null.
                var rtsp = rtsps.FirstOrDefault(n => n.Number == number);

                var streamItem = new Stream
                {
                    Number = number,
                    Rtsp = rtsp == null ? string.Empty : rtsp.Link
                };

                streams.Add(streamItem);
            }

            return streams;
        }
    }
}
