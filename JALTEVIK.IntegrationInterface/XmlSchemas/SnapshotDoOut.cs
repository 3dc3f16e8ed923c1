using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Выходящие параметры для запроса формирования снэпшота
    /// </summary>
    [DataContract]
    public class SnapshotDoOut : DocumentOutBase
    {
        /// <summary>
        /// Уникальный идентификатор снепшота
        /// </summary>
        [DataMember]
        public Guid Guid;
    }
   
}
