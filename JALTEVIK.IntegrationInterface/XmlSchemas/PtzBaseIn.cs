using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для управления PTZ
    /// </summary>
    [DataContract]
    public class PtzBaseIn : DocumentInBase
    {
        /// <summary>
        /// Guid оборудования 
        /// </summary>
        [DataMember]
        public Guid DeviceGuid;

        /// <summary>
        /// Номер канала
        /// </summary>
        [DataMember]
        public int ChannelNumber;

        /// <summary>
        /// Carries the device and channel that every PTZ request targets; subclasses add the preset
        /// or template number.
        /// </summary>
        public PtzBaseIn()
        {
        }
    }

    /// <summary>
    /// Входящие параметры для управления PTZ по перезиционную точку
    /// </summary>
    [DataContract]
    public class PtzPresetIn : PtzBaseIn
    {
        /// <summary>Номер пресета</summary>
        [DataMember]
        public int Number;

        /// <summary>
        /// Number holds the preset index; Channel.CountPresets tells how many presets the channel
        /// reports.
        /// </summary>
        public PtzPresetIn()
        {
        }
    }

    /// <summary>
    /// Выходящие параметры для управления PTZ по перезиционную точку
    /// </summary>
    [DataContract]
    public class PtzPresetOut : DocumentOutBase
    {
        /// <summary>
        /// This reply has no members beyond the header, so success or failure is read from
        /// HeaderResponseMessage.Code.
        /// </summary>
        public PtzPresetOut()
        {
        }
    }
}
