using System.ComponentModel;
using System.Windows;

namespace SelleNix.Views.ArchiveSettingsViews
{
    /// <summary>
    /// Окно копирования расписаний дней (DataContext — ISchedulesCopyViewModel). Одно окно
    /// показывается много раз, поэтому закрытие только прячет его.
    /// </summary>
    public partial class SchedulesCopyWindow
    {
        public SchedulesCopyWindow()
        {
            InitializeComponent();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
