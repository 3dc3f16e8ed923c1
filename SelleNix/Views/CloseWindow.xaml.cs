namespace SelleNix.Views
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Логика взаимодействия для CloseWindow.xaml
    /// </summary>
    public partial class CloseWindow
    {
        private DispatcherTimer timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(5)
        };
        int _tickCount = 0;

        public CloseWindow()
        {
            InitializeComponent();
            Topmost = true;
            Loaded += CloseWindow_Loaded;
            timer.Tick += TimerOnTick;
        }

        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            // Each tick removes 0.002 more than the one before: 0, 0.002, 0.004, and so on. After n
            // ticks the loss is 0.001·n(n−1), so opacity reaches zero on the 33rd tick.
            this.Opacity = this.Opacity - 0.001*(_tickCount++ << 1);
            if (this.Opacity <= 0)
            {
                timer.Stop();
                this.Close();
            }
        }

        private void CloseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The fade starts only once the window is loaded.
            timer.Start();
        }
    }
}
