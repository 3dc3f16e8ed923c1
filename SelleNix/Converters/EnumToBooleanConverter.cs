using System;
using System.Globalization;
using System.Windows.Data;

namespace SelleNix.Converters
{
    /// <summary>
    /// Отмечен ли переключатель значения перечисления, заданного параметром (имя значения);
    /// отмеченный переключатель задаёт это значение
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == (string)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
        }
    }
}
