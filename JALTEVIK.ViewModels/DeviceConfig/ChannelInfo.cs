/*
 * Wraps a device channel so its name can be edited. The name is copied once at construction, edits
 * stay in this object, and IDataErrorInfo rejects a blank name.
 */
using System.ComponentModel;
using GalaSoft.MvvmLight;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.DeviceConfig
{
    /// <summary>
    /// Название канала в настройке устройства
    /// </summary>
    public class ChannelInfo : ObservableObject, IDataErrorInfo
    {
        private string _name;

        public ChannelInfo(IChannel channel)
        {
            Channel = channel;
            _name = channel.Name;
        }

        public IChannel Channel { get; private set; }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        public string this[string columnName]
        {
            // Only the Name column is checked; any other column reports no error.
            get { return columnName == "Name" && string.IsNullOrWhiteSpace(Name) ? "Введите название канала" : null; }
        }

        public string Error
        {
            get { return this["Name"]; }
        }

        /// <summary>
        /// Неверное название заменяется сохранённым названием канала
        /// </summary>
        public void ResetNameIfValidateError()
        {
            // A blank or whitespace-only name is replaced by the channel's current name.
            if (Error != null)
                Name = Channel.Name;
        }
    }
}
