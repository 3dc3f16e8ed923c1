namespace API
{
    /// <summary>
    /// Перечень событий, инициирующих запись на DVR
    /// </summary>
    public enum RecordEventType
    {
        /// <summary>
        /// Запись по тревожному входу
        /// </summary>
        Alarm = 1,
        /// <summary>
        /// Запись по детектору движения
        /// </summary>
        MoveDetection = 2,
        /// <summary>
        /// Обыкновенная запись, варианты расписаний: по времени запись этого типа ведется часто - по 24 часа в сутки работы DVR
        /// </summary>
        Ordinary = 3,
        /// <summary>
        /// Запись по запросу с DVR
        /// </summary>
        ManualRecord = 4,
        /// <summary>
        /// Запись по запросу с удаленного клиента
        /// </summary>
        ExternalClient = 5,
        /// <summary>
        /// Другое событие
        /// </summary>
        Another = 100
    }
}
