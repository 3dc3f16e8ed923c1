using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Поток
    /// </summary>
    [DataContract]
    public class Stream
    {
        /// <summary>
        /// Номер потока
        /// </summary>
        [DataMember]
        public int Number;

        /// <summary>
        /// Поток трансляции
        /// </summary>
        [DataMember(IsRequired = false,Name = "Rtsp")]
        public string Rtsp;
    }
}
