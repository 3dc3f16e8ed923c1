using System;

namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Запись системного журнала для показа
    /// </summary>
    public class SystemLogRecord
    {
        public DateTime Time { get; set; }
        public string EventText { get; set; }
        public string UserName { get; set; }
        public string Parameters { get; set; }
    }
}
