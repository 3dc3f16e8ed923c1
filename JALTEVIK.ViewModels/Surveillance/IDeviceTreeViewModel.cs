using System.Collections.ObjectModel;

namespace JALTEVIK.ViewModels.Surveillance
{
    /// <summary>
    /// Дерево устройств периметра: устройства и их каналы
    /// </summary>
    public interface IDeviceTreeViewModel
    {
        ObservableCollection<IDeviceViewModel> DeviceCollection { get; }

        /// <summary>
        /// Выбранные в дереве устройства и каналы
        /// </summary>
        ObservableCollection<object> SelectedItems { get; }

        /// <summary>
        /// Заполнить дерево устройствами периметра
        /// </summary>
        void Load();
    }
}
