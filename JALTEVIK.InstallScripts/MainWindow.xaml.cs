using System;
using System.Windows;
using JALTEVIK.InstallScripts.MVVM.ViewModels;

namespace JALTEVIK.InstallScripts
{
    /// <summary>
    /// Окно хода обновления базы данных; закрывается по окончании обновления
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            var viewModel = new MainViewModel();
            // OnClose приходит из фонового потока
            viewModel.OnClose += (sender, e) => Dispatcher.BeginInvoke(new Action(Close));
            DataContext = viewModel;
        }
    }
}
