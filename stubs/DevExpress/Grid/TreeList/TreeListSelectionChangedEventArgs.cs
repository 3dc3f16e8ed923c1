// Stand-in for DevExpress.Xpf.Grid.TreeList.TreeListSelectionChangedEventArgs (not served): raised by
// TreeListControl.SelectionChanged after its selection changed; the handlers read the control's selection.
using System;

namespace DevExpress.Xpf.Grid.TreeList
{
    public delegate void TreeListSelectionChangedEventHandler(object sender, TreeListSelectionChangedEventArgs e);

    public class TreeListSelectionChangedEventArgs : EventArgs
    {
    }
}
