namespace JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces
{
    /// <summary>
    /// Отметки о работе программы: запуск, остановка и периодическая отметка «жив»
    /// </summary>
    public interface IAliveLoggingService
    {
        /// <summary>
        /// Запуск программы: запись о сбое, если прошлый сеанс не завершился штатно, и начало отметок
        /// </summary>
        void ProcessAppStart();

        /// <summary>
        /// Штатная остановка программы
        /// </summary>
        void ProcessAppStop();
    }
}
