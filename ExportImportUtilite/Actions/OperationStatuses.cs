namespace ExportImportUtilite.Actions
{
    /// <summary>
    /// Итог операции импорта/экспорта
    /// </summary>
    public enum OperationStatuses
    {
        /// <summary>
        /// Операция выполнена успешно
        /// </summary>
        OperationSuccessfull,

        /// <summary>
        /// Файл занят или недоступен
        /// </summary>
        FileIsBusy,

        /// <summary>
        /// Операция отменена пользователем
        /// </summary>
        AbortedByUser,

        /// <summary>
        /// Истекло время ожидания закрытия основной программы
        /// </summary>
        Timeout
    }
}
