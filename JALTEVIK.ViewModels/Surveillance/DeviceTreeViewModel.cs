/*
 * Builds the device tree on demand. Load refills DeviceCollection with fresh wrappers for every
 * perimeter device, and both collections stay the same instances so existing bindings keep
 * working.
 */
using System.Collections.ObjectModel;
using JALTEVIK.BusinessLogic;

namespace JALTEVIK.ViewModels.Surveillance
{
    public class DeviceTreeViewModel : IDeviceTreeViewModel
    {
        private readonly ISystemPerimeter _systemPerimeter;

        public DeviceTreeViewModel(ISystemPerimeter systemPerimeter)
        {
            _systemPerimeter = systemPerimeter;
            DeviceCollection = new ObservableCollection<IDeviceViewModel>();
            SelectedItems = new ObservableCollection<object>();
        }

        public ObservableCollection<IDeviceViewModel> DeviceCollection { get; private set; }

        public ObservableCollection<object> SelectedItems { get; private set; }

        public void Load()
        {
            // Selection is cleared first so it never refers to nodes of the discarded tree.
            SelectedItems.Clear();
            DeviceCollection.Clear();
            foreach (var device in _systemPerimeter.DeviceCollection)
                DeviceCollection.Add(new DeviceViewModel(device));
        }
    }
}
