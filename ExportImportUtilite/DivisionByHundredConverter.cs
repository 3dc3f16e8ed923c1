/*
 * A one-way binding converter that divides a boxed double by 100, so 50 becomes 0.5. ConvertBack
 * returns UnsetValue, so nothing is written back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ExportImportUtilite
{
    class DivisionByHundredConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((double) value/100.0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
