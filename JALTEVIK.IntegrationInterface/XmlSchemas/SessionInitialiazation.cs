using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для метода SessionInitialiazation
    /// </summary>
    [DataContract]
    public class SessionInitialiazationIn : DocumentInBase
    {
        /// <summary>
        /// Login
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Login;

        /// <summary>
        /// Password
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Password;
    }

    /// <summary>
    /// Выходящие параметры для метода SessionInitialiazation
    /// </summary>
    [DataContract]
    public class SessionInitialiazationOut : DocumentOutBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public SessionInitialiazationOut()
        {
        }
    }
}
