using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для метода SessionClose
    /// </summary>
    [DataContract]
    public class SessionCloseIn : DocumentInBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public SessionCloseIn()
        {
        }
    }

    /// <summary>
    /// Исходящие параметры для метода SessionClose
    /// </summary>
    [DataContract]
    public class SessionCloseOut : DocumentOutBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public SessionCloseOut()
        {
        }
    }
}
