/*
 * Turns a sound-disabled flag into the caption of a toggle button: false (sound on) gives the
 * disable-sound text and true (sound off) gives the enable-sound text. ConvertBack expects a
 * Visibility and maps Visible to false and Hidden or Collapsed to true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GUI.Converters
{
    public class BooleanToTextSoundToggleButtonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The constant names what true means, so the cases below read as sound enabled (false)
            // and sound disabled (true).
            const bool SOUND_IS_DISABLED = true;
            var val = (bool) value;

            switch (val)
            {
                case !SOUND_IS_DISABLED: // Звук включен
                    return JALTEVIK.ViewModels.Resources.DisableSound;
                case SOUND_IS_DISABLED: // Звук отключен
                    return JALTEVIK.ViewModels.Resources.EnableSound;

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
