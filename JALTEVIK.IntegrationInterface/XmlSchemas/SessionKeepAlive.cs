using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для метода SessionKeepAlive
    /// </summary>
    [DataContract]
    public class SessionKeepAliveIn : DocumentInBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public SessionKeepAliveIn()
        {
        }
    }

    /// <summary>
    /// Выходящие параметры для метода SessionKeepAlive
    /// </summary>
    [DataContract]
    public class SessionKeepAliveOut : DocumentOutBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public SessionKeepAliveOut()
        {
        }
    }
}
