/*
 * A binding converter that multiplies a number by the parameter toward the target and divides by
 * it back toward the source.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SelleNix.Converters
{
    public class ScalarValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both the value and the parameter are parsed with the binding culture; with value 10
            // and parameter "0.5", Convert gives 5 and ConvertBack turns 5 back into 10.
            double num = double.Parse(value.ToString(), culture);
            if (parameter != null)
                num *= double.Parse(parameter.ToString(), culture);
            return num;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double num = double.Parse(value.ToString(), culture);
            if (parameter != null)
                num /= double.Parse(parameter.ToString(), culture);
            return num;
        }
    }
}
