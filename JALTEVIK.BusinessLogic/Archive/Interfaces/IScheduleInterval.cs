using System;

namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Интервал записи в течение суток (границы включаются)
    /// </summary>
    public interface IScheduleInterval
    {
        TimeSpan Start { get; set; }
        TimeSpan End { get; set; }
    }
}
