using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Статус устройства или канала устройств
    /// </summary>
    [DataContract]
    public enum DeviceStatus
    {
        /// <summary>CONNECTING</summary>
        [EnumMember]
        CONNECTING = 1,

        /// <summary>ONLINE</summary>
        [EnumMember]
        ONLINE = 2,

        /// <summary>OFFLINE</summary>
        [EnumMember]
        OFFLINE = 3,
    }
}
