namespace JALTEVIK.BusinessLogic.SystemLog
{
    /// <summary>
    /// Тип события системного журнала
    /// </summary>
    public enum SystemLogEventTypes
    {
        Start,
        Stop,
        SdkError,
        /// <summary>
        /// Выполнено правило тревоги по запросу внешнего клиента
        /// </summary>
        ExternalClientAlarm,
        /// <summary>
        /// Папка записи недоступна (параметр — путь папки)
        /// </summary>
        RecordFolderUnavailable
    }
}
