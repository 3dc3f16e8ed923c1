using System.Collections.ObjectModel;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Журнал сеансов пользователей
    /// </summary>
    public interface ISessionLogViewModel
    {
        ObservableCollection<UserHistoryRecord> Records { get; }

        ISessionLogSettingsViewModel SessionLogSettingsViewModel { get; }

        /// <summary>
        /// Поиск записей за последние SessionLogSettingsViewModel.Days дней
        /// </summary>
        void InitStartSearch();
    }
}
