/*
 * Holds one entry of the alarm window list: the time, the event type, the rule name and the user
 * name, all as plain settable properties.
 */
using System;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.AlarmWindow
{
    /// <summary>
    /// Тревога в списке тревожного окна
    /// </summary>
    public class AlarmEventViewModel
    {
        public DateTime Time { get; set; }
        public AlarmEventType EventType { get; set; }
        public string RuleName { get; set; }
        public string UserName { get; set; }
    }
}
