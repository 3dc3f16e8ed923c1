using System.Collections.Generic;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas;

namespace JALTEVIK.IntegrationInterface
{
    /// <summary>
    /// One camera channel of a Device. The PTZ counts only make sense when IsPtz is true.
    /// </summary>
    [DataContract]
    public class Channel
    {
        /// <summary>
        ///     Номер канала
        /// </summary>
        [DataMember]
        public int Number;

        /// <summary>
        ///     Название
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        ///     Статус
        /// </summary>
        [DataMember]
        public DeviceStatus Status;

        /// <summary>
        ///     Список потоков
        /// </summary>
        [DataMember]
        public List<Stream> Streams;

        /// <summary>
        ///     Признак PTZ
        /// </summary>
        [DataMember]
        public bool IsPtz;

        /// <summary>
        ///     Количество пресетов
        /// </summary>
        [DataMember]
        public int CountPresets;

        /// <summary>
        ///     Количество шаблонов обхода
        /// </summary>
        [DataMember]
        public int CountTemplateBypass;

        /// <summary>Количество шаблонов автосканирования</summary>
        [DataMember]
        public int CountTemplatesAutoscan;

        /// <summary>идентификатор драйвера</summary>
        [DataMember]
        public int Vendor = -1;
    }
}
