using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Video
{
    /// <summary>
    /// These constants are the stream numbers used in ChannelStreamingStartIn.StreamNumber.
    /// Constants are not serialized, so clients must hard-code 1 and 2.
    /// </summary>
    [DataContract]
    public class StreamType
    {
        /// <summary>идентификатор главного потока с видео</summary>
        [DataMember]
        public const int MAIN_STREAM = 1;

        /// <summary>идентификатор дополнительного потока с видео</summary>
        [DataMember]
        public const int EXTRA_STREAM1 = 2;
    }
}
