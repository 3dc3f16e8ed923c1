/*
 * Turns a value into localized text by looking up the resource "ScheduleCopyMode_" plus the
 * value's ToString in StringsResources. If no such resource exists it falls back to the value's
 * ToString, and null stays null. ConvertBack throws, so bindings must be one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SelleNix.Converters
{
    /// <summary>
    /// Текст действия окна копирования расписаний: строка StringsResources.ScheduleCopyMode_&lt;действие&gt;
    /// </summary>
    public class ScheduleCopyModeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : StringsResources.ResourceManager.GetString("ScheduleCopyMode_" + value, StringsResources.Culture) ?? value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
