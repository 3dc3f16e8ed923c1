/*
 * Picks a cell template for a DevExpress grid or tree row by the type of the row's view model:
 * device, channel or stream. The three templates are plain settable properties, so they must be
 * assigned before cells are rendered, and any left unset yields null.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Surveillance;

namespace SelleNix.Views
{
    public class SurveillanceDeviceTreeViewTemplateSelector : DataTemplateSelector
    {
        DataTemplate deviceTemplate;
        DataTemplate channelTemplate;
        DataTemplate streamTemplate;

        public DataTemplate DeviceTemplate
        {
            get { return deviceTemplate; }
            set { deviceTemplate = value; }
        }
        public DataTemplate ChannelTemplate
        {
            get { return channelTemplate; }
            set { channelTemplate = value; }
        }
        public DataTemplate StreamTemplate
        {
            get { return this.streamTemplate; }
            set { this.streamTemplate = value; }
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only DevExpress cell data is handled; any other item gets no template.
            var cellData = item as EditGridCellData;
            if (cellData == null)
                return null;
            // The checks run in order, so a row implementing several of these interfaces gets the
            // first match: device, then channel, then stream.
            if (cellData.RowData.Row is IDeviceViewModel)
                return DeviceTemplate;
            if (cellData.RowData.Row is IChannelViewModel)
                return ChannelTemplate;
            if (cellData.RowData.Row is IStreamViewModel)
                return StreamTemplate;
            return null;
        }
    }
}
