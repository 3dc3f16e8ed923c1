/*
 * Fixed Russian captions for the error window: the title, the show and hide details toggles,
 * close, the inner and outer error headings, and the copy and terminate buttons, plus whole
 * messages for unknown and database errors.
 */
namespace GUI.Resources
{
    /// <summary>
    /// Строки окна ошибки
    /// </summary>
    public static class ExceptionResource
    {
        public static string ErrorWindow_Title { get { return "Ошибка"; } }
        public static string ErrorWindow_ErrorInfo { get { return "Подробнее"; } }
        public static string ErrorWindow_ErrorInfoHide { get { return "Скрыть подробности"; } }
        public static string ErrorWindow_Close { get { return "Закрыть"; } }
        public static string ErrorWindow_Inner { get { return "Внутренняя ошибка"; } }
        public static string ErrorWindow_Outer { get { return "Внешняя ошибка"; } }
        public static string ErrorWindow_Copy { get { return "Копировать"; } }
        public static string ErrorWindow_Terminate { get { return "Завершить программу"; } }
        public static string UnknownExceptionOccured { get { return "Произошла неизвестная ошибка"; } }
        /// <summary>
        /// The database message tells the user the program will close, but reading it closes
        /// nothing.
        /// </summary>
        public static string ErrorSql { get { return "Ошибка при обращении к базе данных. Программа будет закрыта."; } }
    }
}
