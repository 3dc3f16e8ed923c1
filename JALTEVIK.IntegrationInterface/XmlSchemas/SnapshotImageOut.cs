using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Выходящие параметры для запроса исходного изображения снэпшота
    /// </summary>
    [DataContract]
    public class SnapshotImageOut: DocumentOutBase
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [DataMember]
        public Guid Guid;

        /// <summary>
        /// Номер потока
        /// </summary>
        [DataMember]
        public int StreamNumber;

        /// <summary>
        /// Время создания снэпшота
        /// </summary>
        [DataMember]
        public DateTime Date;

        /// <summary>
        /// Тело снэпшота
        /// </summary>
        [DataMember]
        public byte[] Content;

        /// <summary>
        /// Ширина кадра снэпшота
        /// </summary>
        [DataMember]
        public double Width;

        /// <summary>
        /// Высота кадра снэпшота
        /// </summary>
        [DataMember]
        public double Height;
    }
}
