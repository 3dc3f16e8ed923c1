using System.Collections;
using DevExpress.Xpf.Grid;
using JALTEVIK.ViewModels.Archive.Interface;

namespace SelleNix.Views.Dialogs
{
    /// <summary>
    /// Дерево выбора каналов: у устройства дочерние узлы — его каналы, у канала их нет
    /// </summary>
    public class RecordModeDeviceChildrenSelector : IChildNodesSelector
    {
        public IEnumerable SelectChildren(object item)
        {
            var device = item as IRecordModeDeviceViewModel;
            return device == null ? null : device.ChannelCollection;
        }
    }
}
