/*
 * Edits one perimeter device at a time. Choosing SelectedDevice copies its name, address, port,
 * credentials and channel names into local fields, and IDataErrorInfo checks those copies.
 * SaveCommand is enabled only while a device is chosen and Error is null, and every field or
 * channel-name change re-queries it. Save writes the copies to the database in one transaction,
 * then to the in-memory device and channels. It reconnects the device if the address or
 * credentials changed and reloads the editor from the saved device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic;
using JALTEVIK.Data;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.DeviceConfig
{
    public class DeviceConfigViewModel : ObservableObject, IDeviceConfigViewModel
    {
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly RelayCommand _saveCommand;
        private IDevice _selectedDevice;
        private string _name;
        private List<ChannelInfo> _channels = new List<ChannelInfo>();
        private string _ip;
        private int _port;
        private string _userName;
        private string _password;

        public DeviceConfigViewModel(ISystemPerimeter systemPerimeter)
        {
            _systemPerimeter = systemPerimeter;
            // A null Error guarantees that Name, Ip and UserName are non-blank, which Save relies
            // on when it trims them.
            _saveCommand = new RelayCommand(Save, () => _selectedDevice != null && Error == null);
        }

        public IEnumerable<IDevice> Devices
        {
            get { return _systemPerimeter.DeviceCollection; }
        }

        /// <summary>
        /// Выбор устройства загружает его параметры для правки
        /// </summary>
        public IDevice SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                // Reselecting the same device returns here and keeps unsaved edits.
                if (!Set(ref _selectedDevice, value))
                    return;
                _name = value == null ? null : value.Name;
                _channels = value == null ? new List<ChannelInfo>() : value.Channels.Select(c => new ChannelInfo(c)).ToList();
                // Channel name edits must re-query the save command, because Error includes
                // channel errors.
                _channels.ForEach(c => c.PropertyChanged += (s, e) => _saveCommand.RaiseCanExecuteChanged());
                _ip = value == null ? null : value.IP;
                _port = value == null ? 0 : value.Port;
                _userName = value == null ? null : value.Login;
                _password = value == null ? null : value.Password;
                // An empty property name tells bindings that every property changed, so all fields
                // and their validation refresh together.
                RaisePropertyChanged(string.Empty);
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        public string Name
        {
            get { return _name; }
            set { SetField(ref _name, value, "Name"); }
        }

        public IEnumerable<ChannelInfo> Channels
        {
            get { return _channels; }
        }

        public string Ip
        {
            get { return _ip; }
            set
            {
                SetField(ref _ip, value, "Ip");
                // Raised on every set, even an unchanged one, because the web link is derived from
                // Ip.
                RaisePropertyChanged("WebInterfaceUri");
            }
        }

        public int Port
        {
            get { return _port; }
            set { SetField(ref _port, value, "Port"); }
        }

        public string UserName
        {
            get { return _userName; }
            set { SetField(ref _userName, value, "UserName"); }
        }

        public string Password
        {
            get { return _password; }
            set { SetField(ref _password, value, "Password"); }
        }

        public Uri WebInterfaceUri
        {
            get { return IsValidIp(Ip) ? new Uri("http://" + Ip.Trim() + "/") : null; }
        }

        public ICommand SaveCommand
        {
            get { return _saveCommand; }
        }

        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "Name":
                        if (string.IsNullOrWhiteSpace(Name))
                            return "Введите название устройства";
                        // Duplicates are matched after trimming and ignoring case, and the edited
                        // device is skipped. So "Cam1 " clashes with another device named "cam1",
                        // but keeping the current name does not; a device with a null name counts
                        // as empty.
                        if (Devices.Any(d => d != _selectedDevice && string.Equals((d.Name ?? string.Empty).Trim(), Name.Trim(), StringComparison.OrdinalIgnoreCase)))
                            return "Устройство с таким названием уже существует";
                        return null;
                    case "Ip":
                        return IsValidIp(Ip) ? null : "Неверный IP-адрес";
                    case "UserName":
                        return string.IsNullOrWhiteSpace(UserName) ? "Введите логин" : null;
                    default:
                        // Port and Password have no validation.
                        return null;
                }
            }
        }

        /// <summary>
        /// Первая ошибка параметров устройства или его каналов
        /// </summary>
        public string Error
        {
            get
            {
                // The order decides which message shows: device name, address, login, then
                // channels in list order.
                return new[] { this["Name"], this["Ip"], this["UserName"] }.Concat(_channels.Select(c => c.Error))
                    .FirstOrDefault(e => e != null);
            }
        }

        /// <summary>
        /// Четыре десятичных числа 0-255 через точку или имя узла (в нём есть не только цифры)
        /// </summary>
        private static bool IsValidIp(string ip)
        {
            // Null becomes empty, and empty fails both branches: it is not all digits, and
            // Uri.CheckHostName reports it as Unknown.
            var address = (ip ?? string.Empty).Trim();
            var parts = address.Split('.');
            byte part;
            if (parts.All(p => p.Length > 0 && p.All(char.IsDigit)))
                return parts.Length == 4 && parts.All(p => p.Length <= 3 && byte.TryParse(p, out part));
            // Anything else, such as cam.local, is accepted only as a DNS host name.
            return Uri.CheckHostName(address) == UriHostNameType.Dns;
        }

        private void SetField<T>(ref T field, T value, string propertyName)
        {
            // Set returns true only when the value changed, so the command is re-queried only
            // then.
            if (Set(propertyName, ref field, value))
                _saveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Параметры записываются в базу данных и в само устройство и его каналы; устройство
        /// переподключается, только если сменились адрес или учётные данные. Прочие устройства и
        /// их записи не затрагиваются.
        /// </summary>
        private void Save()
        {
            var device = _selectedDevice;
            var name = Name.Trim();
            var ip = Ip.Trim();
            var login = UserName.Trim();
            var password = Password ?? string.Empty;
            // Computed before the device fields are overwritten below, because afterwards they
            // would always compare equal. A Port change also triggers the reconnect.
            var reconnect = device.IP != ip || device.Port != Port || device.Login != login || device.Password != password;
            using (var connection = Database.OpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                using (var command = Database.CreateCommand(connection, "update device set name = @p0, ip = @p1, port = @p2, login = @p3, password = @p4 where id = @p5",
                    name, ip, Port, login, password, device.Id))
                    command.ExecuteNonQuery();
                foreach (var channel in _channels)
                    using (var command = Database.CreateCommand(connection, "update channel set name = @p0 where id = @p1", channel.Name.Trim(), channel.Channel.Id))
                        command.ExecuteNonQuery();
                transaction.Commit();
            }
            // The in-memory device changes only after the commit, so an exception from the
            // database leaves it untouched.
            device.Name = name;
            device.IP = ip;
            device.Port = Port;
            device.Login = login;
            device.Password = password;
            _channels.ForEach(c => c.Channel.Name = c.Name.Trim());
            if (reconnect)
                _systemPerimeter.Reconnect(device);
            RaisePropertyChanged("Devices");
            // Clearing the field first makes Set see a change, so the setter reloads the editor
            // from the saved, trimmed values instead of returning early.
            _selectedDevice = null;
            SelectedDevice = device;
        }
    }
}
