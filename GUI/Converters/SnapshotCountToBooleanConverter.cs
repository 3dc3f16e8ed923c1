/*
 * Yields true when a decimal snapshot count is above one, so 1 gives false and 2 gives true; the
 * bound value must be a boxed decimal.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GUI.Converters
{
    public class SnapshotCountToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (decimal) value;
            return val > 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
