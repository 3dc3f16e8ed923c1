using System.Collections.Generic;

namespace JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces
{
    /// <summary>
    /// Проверки программы при запуске
    /// </summary>
    public interface IStartupManager
    {
        /// <summary>
        /// Тексты ошибок, найденных при запуске (пустой перечень, если ошибок нет)
        /// </summary>
        IEnumerable<string> CheckAppForErrors();
    }
}
