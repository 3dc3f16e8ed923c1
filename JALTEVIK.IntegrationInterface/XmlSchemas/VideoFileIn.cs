using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Параметры запроса видеофайла
    /// </summary>
    [DataContract]
    public class VideoFileIn:VideoRecordBaseIn
    {
        /// <summary>
        /// Номер сегмента
        /// </summary>
        [DataMember]
        public int NumberSegment;
    }
}
