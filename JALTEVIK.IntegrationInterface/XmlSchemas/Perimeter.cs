using System.Collections.Generic;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для метода Peimeter
    /// </summary>
    [DataContract]
    public class PerimeterIn : DocumentInBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public PerimeterIn()
        {
        }
    }

    /// <summary>
    /// Список периметра
    /// </summary>
    [DataContract]
    public class PerimeterOut : DocumentOutBase
    {
        /// <summary>
        /// Список
        /// </summary>
        [DataMember]
        public List<Device> Devices;

        /// <summary>
        ///     Конструктор
        /// </summary>
        public PerimeterOut()
        {
        }
    }
}
