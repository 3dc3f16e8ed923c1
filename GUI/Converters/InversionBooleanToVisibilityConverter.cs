/*
 * Inverts a boolean-to-visibility mapping: false shows the element and true hides it with Hidden,
 * so layout space is kept. ConvertBack reverses this, giving false for Visible and true for both
 * Hidden and Collapsed, so a two-way binding round-trips.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GUI.Converters
{
    public class InversionBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Naming true as the inverted case lets the switch read as false to Visible and true
            // to Hidden.
            const bool INVERSION = true;
            var val = (bool) value;

            switch (val)
            {
                case !INVERSION:
                    return Visibility.Visible;
                case INVERSION:
                    return Visibility.Hidden;
                default:
                    throw new InvalidOperationException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (Visibility) value;

            switch (val)
            {
                case Visibility.Visible:
                    return false;
                case Visibility.Hidden:
                    return true;
                case Visibility.Collapsed:
                    return true;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
