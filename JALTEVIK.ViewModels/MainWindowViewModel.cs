/*
 * Switches the main window's content between the surveillance and settings view models, both
 * injected once. Each command assigns one of them to VisibleViewModel, which notifies bindings
 * only when the value actually changes.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace JALTEVIK.ViewModels
{
    public class MainWindowViewModel : ViewModelBase, IMainWindowViewModel
    {
        private object _visibleViewModel;

        /// <summary>
        /// После входа главное окно открывается на видеонаблюдении
        /// </summary>
        public MainWindowViewModel(ISurveillanceViewModel surveillanceViewModel, IAppSettingsViewModel appSettingsViewModel)
        {
            // The backing field is set directly, so construction raises no change notification.
            _visibleViewModel = surveillanceViewModel;
            ShowSurveillanceCommand = new RelayCommand(() => VisibleViewModel = surveillanceViewModel, true);
            ShowAppSettingsCommand = new RelayCommand(() => VisibleViewModel = appSettingsViewModel, true);
        }

        public object VisibleViewModel
        {
            get { return _visibleViewModel; }
            private set { Set(ref _visibleViewModel, value); }
        }

        public ICommand ShowSurveillanceCommand { get; private set; }

        public ICommand ShowAppSettingsCommand { get; private set; }
    }
}
