/*
 * Pairs one device's name with the record-mode view models of its channels, both fixed at
 * construction; RecordModesViewModel creates one for each perimeter device.
 */
using System.Collections.Generic;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    public class RecordModeDeviceViewModel : IRecordModeDeviceViewModel
    {
        public RecordModeDeviceViewModel(string name, IEnumerable<IRecordModeChannelViewModel> channelCollection)
        {
            Name = name;
            ChannelCollection = channelCollection;
        }

        public string Name { get; private set; }
        public IEnumerable<IRecordModeChannelViewModel> ChannelCollection { get; private set; }
    }
}
