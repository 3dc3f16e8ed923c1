using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Параметры запроса PTZ
    /// </summary>
    [DataContract]
    public class PtzTemplateBypassBase : PtzBaseIn
    {
        /// <summary>
        /// Номер шаблона обхода
        /// </summary>
        [DataMember]
        public int Number;

        /// <summary>
        /// Number holds the bypass template index, which is bounded by Channel.CountTemplateBypass.
        /// Start and stop requests share this base type.
        /// </summary>
        public PtzTemplateBypassBase()
        {
        }
    }

    /// <summary>
    /// Входящие параметры для запуска шаблонного обхода
    /// </summary>
    [DataContract]
    public class PtzTemplateBypassStartIn : PtzTemplateBypassBase
    {
        /// <summary>
        /// Время выполнения шаблонного обхода
        /// </summary>
        [DataMember]
        public int TimeOut;

        /// <summary>
        /// TimeOut sets how long the bypass runs. Its unit is not fixed by this contract.
        /// </summary>
        public PtzTemplateBypassStartIn()
        {
        }
    }

    /// <summary>
    /// Результат запуска шаблонного обхода
    /// </summary>
    [DataContract]
    public class PtzTemplateBypassStartOut : DocumentOutBase
    {
        /// <summary>
        /// This reply has no members beyond the header; a failure shows up as a MessageError code,
        /// for example 503.
        /// </summary>
        public PtzTemplateBypassStartOut()
        {
        }
    }

    /// <summary>
    /// Входящие параметры для остановки шаблонного обхода
    /// </summary>
    [DataContract]
    public class PtzTemplateBypassStopIn : PtzTemplateBypassBase
    {
        
    }

    /// <summary>
    /// Результат выполнения команды остановки шаблонного обхода
    /// </summary>
    [DataContract]
    public class PtzTemplateBypassStopOut : DocumentOutBase
    {
        /// <summary>
        /// This reply carries only the header, just like the start reply.
        /// </summary>
        public PtzTemplateBypassStopOut()
        {
        }
    }
}
