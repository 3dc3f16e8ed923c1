/*
 * Shows an element only while the window is maximized, and maps that visibility back to a window
 * state.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SelleNix.Converters
{
    public class WindowStateToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a boxed WindowState fails at this cast, before the switch runs.
            switch ((WindowState)value)
            {
                case WindowState.Maximized: return Visibility.Visible;
                case WindowState.Minimized: return Visibility.Collapsed;
                case WindowState.Normal: return Visibility.Collapsed;
                // Any number outside the three defined states, such as (WindowState)5, reaches
                // this throw.
                default: throw new InvalidCastException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((Visibility)value)
            {
                case Visibility.Visible: return WindowState.Maximized;
                // Hidden and Collapsed both map to Normal, so ConvertBack never yields Minimized.
                case Visibility.Hidden: return WindowState.Normal;
                case Visibility.Collapsed: return WindowState.Normal;
                default: throw new InvalidCastException();
            }
        }
    }
}
