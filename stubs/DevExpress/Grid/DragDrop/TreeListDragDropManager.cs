// Stand-in for DevExpress.Xpf.Grid.DragDrop.TreeListDragDropManager (not served): set on a TreeListControl
// through the attached DragDropManager property, it starts a drag of the pressed node when the mouse moves
// with the left button held; StartDrag may refuse it (CanDrag). The dragged data is the node's object.
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Grid.DragDrop
{
    public delegate void TreeListStartDragEventHandler(object sender, TreeListStartDragEventArgs e);

    public class TreeListStartDragEventArgs : EventArgs
    {
        public TreeListStartDragEventArgs(TreeListDragDropManager manager)
        {
            Manager = manager;
            CanDrag = true;
        }

        public TreeListDragDropManager Manager { get; private set; }

        public bool CanDrag { get; set; }
    }

    public class TreeListDragDropManager : DependencyObject
    {
        public static readonly DependencyProperty DragDropManagerProperty = DependencyProperty.RegisterAttached(
            "DragDropManager", typeof(TreeListDragDropManager), typeof(TreeListDragDropManager),
            new PropertyMetadata(null, OnDragDropManagerChanged));

        private TreeListControl _control;
        private Point _pressedAt;
        private TreeListNode _pressedRow;

        public TreeListDragDropManager()
        {
            AllowDrag = true;
            DraggingRows = new ArrayList();
        }

        public static TreeListDragDropManager GetDragDropManager(DependencyObject element)
        {
            return (TreeListDragDropManager)element.GetValue(DragDropManagerProperty);
        }

        public static void SetDragDropManager(DependencyObject element, TreeListDragDropManager value)
        {
            element.SetValue(DragDropManagerProperty, value);
        }

        public bool AllowDrag { get; set; }

        /// <summary>The nodes (TreeListNode) being dragged.</summary>
        public IList DraggingRows { get; private set; }

        public event TreeListStartDragEventHandler StartDrag;

        private static void OnDragDropManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as TreeListControl;
            if (control == null) return;
            var oldManager = e.OldValue as TreeListDragDropManager;
            if (oldManager != null) oldManager.Detach();
            var newManager = e.NewValue as TreeListDragDropManager;
            if (newManager != null) newManager.Attach(control);
        }

        private void Attach(TreeListControl control)
        {
            _control = control;
            control.PreviewMouseLeftButtonDown += Control_PreviewMouseLeftButtonDown;
            control.PreviewMouseMove += Control_PreviewMouseMove;
        }

        private void Detach()
        {
            _control.PreviewMouseLeftButtonDown -= Control_PreviewMouseLeftButtonDown;
            _control.PreviewMouseMove -= Control_PreviewMouseMove;
            _control = null;
        }

        private void Control_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _pressedRow = RowAt(e.OriginalSource as DependencyObject);
            _pressedAt = e.GetPosition(_control);
        }

        private void Control_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!AllowDrag || _pressedRow == null) return;
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _pressedRow = null;
                return;
            }
            var offset = e.GetPosition(_control) - _pressedAt;
            if (Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            var row = _pressedRow;
            _pressedRow = null;
            DraggingRows = new ArrayList { row };
            var args = new TreeListStartDragEventArgs(this);
            var handler = StartDrag;
            if (handler != null) handler(this, args);
            if (!args.CanDrag) return;
            System.Windows.DragDrop.DoDragDrop(_control, new DataObject(row.Content), DragDropEffects.Copy | DragDropEffects.Move);
        }

        private static TreeListNode RowAt(DependencyObject element)
        {
            for (; element != null; element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element))
            {
                var row = element as DataGridRow;
                if (row != null) return row.Item as TreeListNode;
            }
            return null;
        }
    }
}
