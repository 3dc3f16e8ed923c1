using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.Security.Interfaces;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.AlarmRules;
using JALTEVIK.ViewModels.AlarmWindow;
using JALTEVIK.ViewModels.Security.Interface;
using JALTEVIK.ViewModels.Surveillance;
using JALTEVIK.ViewModels.SystemLog;
using SelleNix.Views.AlarmWindow;
using SelleNix.Views.Security;

namespace SelleNix.Views
{
    /// <summary>
    /// Главное окно: видеонаблюдение или настройки программы (по IMainWindowViewModel.VisibleViewModel)
    /// </summary>
    public partial class MainWindow
    {
        private SystemLogView _systemLogView;
        private SessionLogWindow _sessionLogWindow;
        private AlarmRulesCopyView _alarmRulesCopyView;
        private readonly ObservableCollection<KeyValuePair<string, SurveillanceWindow>> _surveillanceWindows =
            new ObservableCollection<KeyValuePair<string, SurveillanceWindow>>();
        private int _surveillanceWindowNumber;

        public MainWindow(IMainWindowViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
            SurveillanceWindowsComboBox.ItemsSource = _surveillanceWindows;
            // Окно тревог создаётся один раз и показывается при каждой тревоге.
            new AlarmWindowView(IoCService.IoCService.Instance.Get<IAlarmWindowVm>());
        }

        /// <summary>
        /// Ещё один экран наблюдения (следующий номер) на месте, где окно этого номера было закрыто
        /// </summary>
        private void NewSurveillanceWindow_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = IoCService.IoCService.Instance.Get<SurveillanceViewModel>();
            double left = viewModel.WindowLeft, top = viewModel.WindowTop, width = viewModel.WindowWidth, height = viewModel.WindowHeigth;
            var window = new SurveillanceWindow(viewModel) { Width = 1024, Height = 768 };
            if (!double.IsNaN(left + top + width + height))
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = left;
                window.Top = top;
                window.Width = width;
                window.Height = height;
            }
            var item = new KeyValuePair<string, SurveillanceWindow>("Окно наблюдения " + ++_surveillanceWindowNumber, window);
            _surveillanceWindows.Add(item);
            window.Closed += (s, args) => _surveillanceWindows.Remove(item);
            window.Show();
        }

        /// <summary>
        /// Выбранное в списке открытое окно наблюдения (свёрнутое окно скрыто) показывается и активируется
        /// </summary>
        private void SurveillanceWindowsComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SurveillanceWindowsComboBox.SelectedItem == null) return;
            var window = ((KeyValuePair<string, SurveillanceWindow>)SurveillanceWindowsComboBox.SelectedItem).Value;
            window.Show();
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Activate();
        }

        /// <summary>
        /// Окна журналов и копирования правил создаются один раз: при закрытии они только скрываются;
        /// повторно открытый системный журнал получает новую модель (RefreshVm)
        /// </summary>
        private void SystemLogButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_systemLogView == null)
                _systemLogView = new SystemLogView(IoCService.IoCService.Instance.Get<ISystemLogVm>()) { Owner = this };
            else
                _systemLogView.RefreshVm();
            _systemLogView.Show();
            _systemLogView.Activate();
        }

        /// <summary>
        /// Повторно открытый журнал сеансов перечитывает записи
        /// </summary>
        private void SessionLogButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_sessionLogWindow == null)
                _sessionLogWindow = new SessionLogWindow { Owner = this, DataContext = IoCService.IoCService.Instance.Get<ISessionLogViewModel>() };
            else
                ((ISessionLogViewModel)_sessionLogWindow.DataContext).InitStartSearch();
            _sessionLogWindow.Show();
            _sessionLogWindow.Activate();
        }

        private void AlarmRulesCopyButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_alarmRulesCopyView == null)
                _alarmRulesCopyView = new AlarmRulesCopyView { Owner = this, DataContext = IoCService.IoCService.Instance.Get<IAlarmRulesCopyVm>() };
            _alarmRulesCopyView.Show();
            _alarmRulesCopyView.Activate();
        }

        /// <summary>
        /// После входа другого пользователя окно смены гаснет плавно (CloseWindow)
        /// </summary>
        private void ChangeUserButton_OnClick(object sender, RoutedEventArgs e)
        {
            var previousUser = AccountHelper.CurrentUserIdentityName;
            new ChangeUserWindow(IoCService.IoCService.Instance.Get<IAccountViewModel>()) { Owner = this }.ShowDialog();
            if (AccountHelper.CurrentUserIdentityName != previousUser)
                new CloseWindow { Owner = this, Width = ActualWidth, Height = ActualHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner }.Show();
        }

        /// <summary>
        /// Рабочее место остаётся заблокированным, пока пароль не снимет блокировку
        /// </summary>
        private void BlockButton_OnClick(object sender, RoutedEventArgs e)
        {
            var blockService = IoCService.IoCService.Instance.Get<IBlockService>();
            blockService.Block(AccountHelper.CurrentUserIdentityName);
            while (blockService.IsBlocked)
                new UnBlockWindow(IoCService.IoCService.Instance.Get<IAccountController>(), blockService,
                    IoCService.IoCService.Instance.Get<IAccountViewModel>()) { Owner = this }.ShowDialog();
        }
    }
}
