/*
 * Two binding converters map WindowState to Visibility and back. The second converter gives the
 * opposite result of the first, so two elements bound to the same state are never both shown.
 * ConvertBack treats Hidden the same as Collapsed. Because Minimized and Normal both map to
 * Collapsed, a Minimized value converts back as Normal and does not round-trip. Values outside the
 * enums throw InvalidCastException.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace NorroRio
{
    public class WindowStateToVisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws InvalidCastException when the bound value is not a
            // WindowState.
            var windowState = (WindowState)value;
            switch (windowState)
            {
                case WindowState.Maximized:
                    return Visibility.Visible;
                case WindowState.Minimized:
                    return Visibility.Collapsed;
                case WindowState.Normal:
                    return Visibility.Collapsed;
                // Reached only for integer values that match none of the defined WindowState
                // members.
                default:
                    throw new InvalidCastException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A Hidden visibility converts back to Normal, the same as Collapsed.
            var visibility = (Visibility)value;
            switch (visibility)
            {
                case Visibility.Visible:
                    return WindowState.Maximized;
                case Visibility.Collapsed:
                    return WindowState.Normal;
                case Visibility.Hidden:
                    return WindowState.Normal;
                default:
                    throw new InvalidCastException();
            }
        }

        #endregion
    }

    public class WindowStateToVisibilityInversionConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Inverse mapping: Maximized gives Collapsed, while Normal and Minimized give Visible.
            var windowState = (WindowState)value;
            switch (windowState)
            {
                case WindowState.Maximized:
                    return Visibility.Collapsed;
                case WindowState.Minimized:
                    return Visibility.Visible;
                case WindowState.Normal:
                    return Visibility.Visible;
                default:
                    throw new InvalidCastException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var visibility = (Visibility)value;
            switch (visibility)
            {
                case Visibility.Visible:
                    return WindowState.Normal;
                case Visibility.Collapsed:
                    // Collapsed and Hidden both convert back to Maximized, which mirrors the first
                    // converter's ConvertBack.
                    return WindowState.Maximized;
                case Visibility.Hidden:
                    return WindowState.Maximized;
                default:
                    throw new InvalidCastException();
            }
        }

        #endregion
    }
}
