/*
 * Answers a streaming request with the RTSP address of a channel stream. The channel is resolved
 * from the device Guid and number, and the stored link with the matching zero-based number is
 * picked. The link and its port are copied into the reply, and the request identifiers are echoed
 * back.
 */
using System;
using System.Linq;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationInterface.XmlSchemas.Video;
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.IntegrationSupport.Implementation
{
    /// <summary>
    /// Адрес RTSP-трансляции потока канала
    /// </summary>
    public class StreamingImp : ImplementationBase
    {
        /// <summary>
        /// Порт RTSP по умолчанию, если в адресе порт не указан
        /// </summary>
        private const int DefaultRtspPort = 554;

        public ChannelStreamingStartOut StartStreaming(ChannelStreamingStartIn documentIn, ChannelStreamingStartOut documentOut)
        {
            IChannel channel = GetChannel(documentIn.DeviceGuid, documentIn.ChannelNumber);

            // Номера потоков клиента начинаются с StreamType.MAIN_STREAM (1), адреса в хранилище - с 0
            var rtsp = IoCServiceHelper.RepositoryManager.ChannelRtspRepository.FindByChannelId(channel.Id)
                .FirstOrDefault(r => r.Number == documentIn.StreamNumber - StreamType.MAIN_STREAM);

            Uri address;
            if (rtsp == null || !Uri.TryCreate(rtsp.Link, UriKind.Absolute, out address))
            {
                // A missing link, or one that does not parse as an absolute URI, is reported as a
                // configuration error.
                throw new StreamingConfigurationException();
            }

            documentOut.DeviceGuid = documentIn.DeviceGuid;
            documentOut.ChannelNumber = documentIn.ChannelNumber;
            documentOut.StreamNumber = documentIn.StreamNumber;
            documentOut.EndPointAdress = rtsp.Link;
            documentOut.EndPointPort = address.Port > 0 ? address.Port : DefaultRtspPort;

            return documentOut;
        }
    }
}
