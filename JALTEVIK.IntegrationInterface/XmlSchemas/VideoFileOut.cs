using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// One segment of a video file. Request NumberSegment, then follow NextNumberSegment until
    /// HasNextSegment is false, at which point NextNumberSegment is 0.
    /// </summary>
    [DataContract]
    public class VideoFileOut : DocumentOutBase
    {
        /// <summary>
        /// Флаг наличия следующих сегментов
        /// </summary>
        [DataMember]
        public bool HasNextSegment;

        /// <summary>
        /// Номер следующего сегмента (0 если сегмент последний)
        /// </summary>
        [DataMember]
        public int NextNumberSegment;

        /// <summary>
        /// Буфер с сегментом видеофайла
        /// </summary>
        [DataMember]
        public byte[] FileContent;
    }
}
