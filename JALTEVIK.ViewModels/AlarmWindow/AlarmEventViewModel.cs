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
        public string ChannelName { get; set; }
        public AlarmEventType EventType { get; set; }
    }
}
