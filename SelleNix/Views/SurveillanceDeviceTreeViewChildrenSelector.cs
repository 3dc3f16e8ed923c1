/*
 * Gives a DevExpress tree its child nodes: a device view model yields its channel collection, and
 * any other item yields null, so it has no children.
 */
using DevExpress.Xpf.Grid;
using JALTEVIK.ViewModels;
using System.Collections;

namespace SelleNix.Views
{
    public class SurveillanceDeviceTreeViewChildrenSelector : IChildNodesSelector
    {
        public IEnumerable SelectChildren(object item)
        {
            if (item is IDeviceViewModel)
                return (item as IDeviceViewModel).ChannelCollection;
            return null;
        }
    }
}
