using System.Windows;

namespace JALTEVIK.InstallScripts
{
    /// <summary>
    /// Установщик базы данных: открывает окно хода обновления
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
