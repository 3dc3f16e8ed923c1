// Stand-in for Xceed.Wpf.Toolkit.DropDownButton (not served): a button that opens DropDownContent in a
// drop-down under it; IsOpen opens and closes it, a click outside closes it.
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class DropDownButton : ToggleButton
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof(bool), typeof(DropDownButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DropDownButton)d).OnIsOpenChanged((bool)e.NewValue)));

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            "DropDownContent", typeof(object), typeof(DropDownButton),
            new PropertyMetadata(null, (d, e) => ((DropDownButton)d).OnDropDownContentChanged(e.NewValue)));

        private readonly Popup _popup;
        private readonly Border _border;

        public DropDownButton()
        {
            _border = new Border { Background = SystemColors.WindowBrush, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
            _popup = new Popup { Child = _border, PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            _popup.Closed += (s, e) => IsOpen = false;
            AddLogicalChild(_popup);
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object> { _popup };
                if (Content != null) children.Add(Content);
                return children.GetEnumerator();
            }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            IsOpen = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            IsOpen = false;
        }

        private void OnIsOpenChanged(bool isOpen)
        {
            IsChecked = isOpen;
            _popup.IsOpen = isOpen;
            // While open, a click on the button is a click outside: it only closes the drop-down.
            IsHitTestVisible = !isOpen;
        }

        private void OnDropDownContentChanged(object content)
        {
            _border.Child = content as UIElement ?? new ContentPresenter { Content = content };
        }
    }
}
