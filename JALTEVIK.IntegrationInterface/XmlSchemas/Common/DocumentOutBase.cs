/*
 * Abstract base that response documents derive from so that each carries a HeaderResponse in its
 * Header field.
 */
using System;
using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Common
{
    [DataContract, Serializable]
    public abstract class DocumentOutBase
    {
        /// <summary>
        /// Заголовок ответа
        /// </summary>
        [DataMember]
        public HeaderResponse Header;
    }
}
