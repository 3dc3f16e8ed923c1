using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для метода VideoRecordStart
    /// </summary>
    [DataContract]
    public class VideoRecordStartIn : VideoRecordBaseIn
    {
        /// <summary>
        /// Время выполнения записи
        /// </summary>
        [DataMember]
        public int TimeOut;
    }

    /// <summary>
    /// Результат запуска записи
    /// </summary>
    [DataContract]
    public class VideoRecordStartOut : DocumentOutBase
    {
        /// <summary>
        /// Время начала записи
        /// </summary>
        [DataMember]
        public DateTime StarTime;
    }
}
