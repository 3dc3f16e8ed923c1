using System;
using System.Collections.Generic;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic
{
    /// <summary>
    /// Периметр системы: подключенные и удалённые устройства
    /// </summary>
    public interface ISystemPerimeter
    {
        IEnumerable<IDevice> DeviceCollection { get; }
        IEnumerable<IDevice> RemovedDeviceCollection { get; }

        /// <param name="deleting">true: искать среди удаляемых устройств</param>
        IDevice GetDevice(Guid deviceGuid, bool deleting);

        /// <param name="deleting">true: искать среди удаляемых устройств</param>
        IChannel GetChannel(Guid deviceGuid, int channelNumber, bool deleting);

        /// <summary>
        /// Загрузить устройства из базы данных и подключить их
        /// </summary>
        void Load();

        /// <summary>
        /// Переподключить устройство с его новыми адресом и учётными данными; прочие устройства не
        /// затрагиваются, приёмы потоков устройства идут дальше
        /// </summary>
        void Reconnect(IDevice device);
    }
}
