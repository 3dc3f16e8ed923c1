using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для метода SubscribePerimeterChanged
    /// </summary>
    [DataContract]
    public class SubscribePerimeterChangedIn : DocumentInBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public SubscribePerimeterChangedIn()
        {
        }
    }

    /// <summary>
    /// Выходящие параметры для метода SubscribePerimeterChanged
    /// </summary>
    [DataContract]
    public class SubscribePerimeterChangedOut : DocumentOutBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public SubscribePerimeterChangedOut()
        {
        }
    }

    /// <summary>
    /// Входящие параметры для метода UnsubscribePerimeterChanged
    /// </summary>
    [DataContract]
    public class UnsubscribePerimeterChangedIn : DocumentInBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public UnsubscribePerimeterChangedIn()
        {
        }
    }

    /// <summary>
    /// Выходящие параметры для метода UnsubscribePerimeterChanged
    /// </summary>
    [DataContract]
    public class UnsubscribePerimeterChangedOut : DocumentOutBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public UnsubscribePerimeterChangedOut()
        {
        }
    }
}
