using System;
using System.Globalization;
using System.Windows.Data;

namespace GUI.Converters
{
    /// <summary>
    ///     Конвертирует int тип в int тип +1
    ///     (Для вывода количества камер для записи)
    /// </summary>
    internal class IncrementIntValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Shows a zero-based count as one-based, so 0 becomes 1. Non-int input throws, and
            // int.MaxValue wraps to int.MinValue.
            return (int)value + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
