namespace JALTEVIK.Entities.DeviceOriented
{
    /// <summary>
    /// Режим записи канала
    /// </summary>
    public enum ScheduleType
    {
        /// <summary>
        /// Запись выключена
        /// </summary>
        Off,

        /// <summary>
        /// Запись по расписанию
        /// </summary>
        ScheduleMode,

        /// <summary>
        /// Постоянная запись (24/7)
        /// </summary>
        OnAlways
    }
}
