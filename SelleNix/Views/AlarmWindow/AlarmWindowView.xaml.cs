using System.ComponentModel;
using System.Windows;
using JALTEVIK.ViewModels.AlarmWindow;

namespace SelleNix.Views.AlarmWindow
{
    /// <summary>
    /// Окно тревог: сетка каналов тревоги с вкладкой PTZ и список тревог. Показывается при
    /// тревоге; закрытое окно прячется, его сетка и список очищаются.
    /// </summary>
    public partial class AlarmWindowView
    {
        private readonly IAlarmWindowVm _viewModel;

        public AlarmWindowView(IAlarmWindowVm viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            viewModel.ShowRequested += (sender, e) =>
            {
                Show();
                if (WindowState == WindowState.Minimized)
                    WindowState = WindowState.Normal;
                Activate();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
            _viewModel.Close();
        }
    }
}
