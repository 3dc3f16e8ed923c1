/*
 * Reports whether a player state equals Playing. It compares boxed values with Equals, so any
 * other state or any other type yields false. ConvertBack returns DependencyProperty.UnsetValue,
 * which leaves the source untouched.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using MediaSourcePlayer;

namespace GUI.Converters
{
    /// <summary>
    ///     Конвертирует тип MediaPlayerState в bool
    ///     state==MediaPlayerState.Playing тогда вернет true
    /// </summary>
    internal class MediaPlayerStateToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(MediaPlayerState.Playing);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
