using System.Collections.Generic;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Устройство в дереве режимов записи
    /// </summary>
    public interface IRecordModeDeviceViewModel
    {
        string Name { get; }
        IEnumerable<IRecordModeChannelViewModel> ChannelCollection { get; }
    }
}
