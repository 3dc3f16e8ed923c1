using System.Windows;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.AlarmWindow;
using JALTEVIK.ViewModels.Surveillance;
using SelleNix.Views.AlarmWindow;

namespace SelleNix.Views
{
    /// <summary>
    /// Главное окно: видеонаблюдение или настройки программы (по IMainWindowViewModel.VisibleViewModel)
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow(IMainWindowViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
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
            window.Show();
        }
    }
}
