using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.DeviceConfig
{
    /// <summary>
    /// Настройка устройств: дерево устройств и параметры выбранного устройства
    /// </summary>
    public interface IDeviceConfigViewModel : IDataErrorInfo
    {
        IEnumerable<IDevice> Devices { get; }
        IDevice SelectedDevice { get; set; }

        string Name { get; set; }
        IEnumerable<ChannelInfo> Channels { get; }
        string Ip { get; set; }
        int Port { get; set; }
        string UserName { get; set; }
        string Password { get; set; }

        /// <summary>
        /// Веб-страница устройства; null, если IP-адрес неверен
        /// </summary>
        Uri WebInterfaceUri { get; }

        ICommand SaveCommand { get; }
    }
}
