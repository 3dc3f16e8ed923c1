using System.Windows.Input;

namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Главное окно: показывает видеонаблюдение или настройки программы
    /// </summary>
    public interface IMainWindowViewModel
    {
        /// <summary>
        /// ISurveillanceViewModel или IAppSettingsViewModel; шаблон выбирает MainWindowVisibleViewModelTemplateSelector
        /// </summary>
        object VisibleViewModel { get; }

        ICommand ShowSurveillanceCommand { get; }

        ICommand ShowAppSettingsCommand { get; }
    }
}
