/*
 * Turns an AlarmEventType into display text for WPF data binding. Three event types map to
 * localized resource strings, and any other value goes back unchanged. Converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JALTEVIK.Entities.DeviceOriented;
using SelleNix.Properties;

namespace SelleNix.Views.AlarmWindow
{
    public class AlarmEventTypeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed AlarmEventType, so a null or differently typed value
            // makes Convert throw instead of returning text.
            AlarmEventType eventType = (AlarmEventType) value;
            switch (eventType)
            {
                case AlarmEventType.AlarmInput:
                    return Resources.TriggeredMotionDetector;
                case AlarmEventType.ExternalInput:
                    return Resources.External;
                case AlarmEventType.LoadSensor:
                    return Resources.LoadSensorAlarmInput;
                // Returning the enum value itself lets the binding show its member name for types
                // that have no resource string.
                default:
                    return eventType;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
