/*
 * Dialog that closes itself three seconds after it loads: the load handler starts the timer and
 * the timer closes the window.
 */
using System.Timers;
using System.Windows;
using GalaSoft.MvvmLight.Threading;

namespace GUI.Dialogs
{
    /// <summary>
    /// Логика взаимодействия для SnapshootDirNotAvaliableDialog.xaml
    /// </summary>
    public partial class SnapshootDirNotAvaliableDialog
    {
        readonly Timer timer= new Timer(3000);

        public SnapshootDirNotAvaliableDialog()
        {
            InitializeComponent();
            timer.Interval = 3000;
            timer.Elapsed += timer_Elapsed;
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the timer is stopped to fire only once and
        /// Close is marshalled to the UI thread.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer.Stop();
            DispatcherHelper.CheckBeginInvokeOnUI(Close);
        }

        private void SnapshootDirNotAvaliableDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            timer.Start();
        }
    }
}
