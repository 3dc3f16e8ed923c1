namespace JALTEVIK.BusinessLogic
{
    /// <summary>
    /// Общие константы программы
    /// </summary>
    public static class ApplicationConstants
    {
        /// <summary>
        /// Наименьший размер папки записи архива, Гб
        /// </summary>
        public const int DefaultMinArchiveDirSize = 5;
    }
}
