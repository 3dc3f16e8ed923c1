using JALTEVIK.ViewModels;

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
        }
    }
}
