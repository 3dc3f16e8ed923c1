using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Статус устройства или канала устройств
    /// </summary>
    [DataContract]
    public enum DeviceStatus
    {
        /// <summary>Connecting</summary>
        [EnumMember]
        Connecting = 1,

        /// <summary>Connected</summary>
        [EnumMember]
        Connected = 2,

        /// <summary>Error</summary>
        [EnumMember]
        Error = 3,
    }
}
