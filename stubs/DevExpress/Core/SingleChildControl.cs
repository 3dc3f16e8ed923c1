// Part of the DevExpress stand-ins (not served): a control whose look is one element built in code,
// so the stand-ins need no theme dictionary.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public abstract class SingleChildControl : Control
    {
        private UIElement _child;

        static SingleChildControl()
        {
            // No theme style (and so no template) applies to the stand-ins.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SingleChildControl), new FrameworkPropertyMetadata(typeof(SingleChildControl)));
        }

        /// <summary>Единственный видимый (и логический) потомок.</summary>
        protected UIElement Child
        {
            get { return _child; }
            set
            {
                if (_child != null)
                {
                    RemoveVisualChild(_child);
                    RemoveLogicalChild(_child);
                }
                _child = value;
                if (_child != null)
                {
                    AddLogicalChild(_child);
                    AddVisualChild(_child);
                }
                InvalidateMeasure();
            }
        }

        protected override int VisualChildrenCount { get { return _child == null ? 0 : 1; } }

        protected override Visual GetVisualChild(int index) { return _child; }

        protected override IEnumerator LogicalChildren
        {
            get { return (_child == null ? new object[0] : new object[] { _child }).GetEnumerator(); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_child == null) return new Size();
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (_child != null) _child.Arrange(new Rect(arrangeSize));
            return arrangeSize;
        }
    }
}
