// Stand-in for the DevExpress.Xpf.Grid event arguments (not served): the column menu about to open, the
// column filter list about to open, and the per-node filter decision of a tree.
using System;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    public enum GridMenuType
    {
        Column,
        RowCell
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    /// <summary>The handler adds actions to Customizations; they run on the menu before it shows.</summary>
    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType, ColumnBase column)
        {
            MenuType = menuType;
            Column = column;
            Customizations = new BarManagerActionCollection();
        }

        public GridMenuType MenuType { get; private set; }

        public ColumnBase Column { get; private set; }

        public BarManagerActionCollection Customizations { get; private set; }
    }

    public delegate void FilterPopupEventHandler(object sender, FilterPopupEventArgs e);

    /// <summary>The handler may replace ComboBoxEdit.ItemsSource, the values offered as the column's filter.</summary>
    public class FilterPopupEventArgs : EventArgs
    {
        public FilterPopupEventArgs(ColumnBase column, ComboBoxEdit comboBoxEdit)
        {
            Column = column;
            ComboBoxEdit = comboBoxEdit;
        }

        public ColumnBase Column { get; private set; }

        public ComboBoxEdit ComboBoxEdit { get; private set; }
    }

    public delegate void TreeListNodeFilterEventHandler(object sender, TreeListNodeFilterEventArgs e);

    /// <summary>Visible comes with the tree's own decision; it is used only when the handler sets Handled.</summary>
    public class TreeListNodeFilterEventArgs : EventArgs
    {
        public TreeListNodeFilterEventArgs(TreeListNode node, bool visible)
        {
            Node = node;
            Visible = visible;
        }

        public TreeListNode Node { get; private set; }

        public bool Visible { get; set; }

        public bool Handled { get; set; }
    }
}
