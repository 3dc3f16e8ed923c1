namespace SelleNix.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    using JALTEVIK.ViewModels.SystemLog;

    using SelleNix.Helpers;

    /// <summary>
    /// Interaction logic for SystemLogSettingsWindow.xaml
    /// </summary>
    public partial class SystemLogSettingsWindow
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SystemLogSettingsWindow()
        {
            // UnresizeWindowHelper is created only for its effect on this window; no reference to
            // it is kept here.
            this.InitializeComponent();
            new UnresizeWindowHelper(this);
        }

        /// <summary>
        /// Обработчик закрытия окна
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is always cancelled and the window is only hidden, so the same instance can
            // be shown again later; Close() never destroys it.
            e.Cancel = true;
            // OnClosed is raised by hand because the real close never completes, so its handlers
            // still run on every hide.
            this.OnClosed(e);
            this.Hide();
            // After hiding, the settings view model is reset so that unsaved edits are not shown
            // the next time; with no DataContext this step is skipped, and a DataContext of
            // another type would fail the cast.
            if (this.DataContext != null)
            {
                ((ISystemLogSettingVm)this.DataContext).Reset();
            }
        }

        /// <summary>
        /// Обработчик события State
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);

            // Minimizing hides the window rather than leaving it on the taskbar; it then has to be
            // shown again by code.
            if (this.WindowState == WindowState.Minimized)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Обработчик нажатия кнопки мыши для перемещения окна
        /// </summary>
        /// <param name="sender">Отправитель сообщения</param>
        /// <param name="e">Параметры нажатия на кнопку мыши</param>
        private void PartDragWidget_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double click on the drag strip toggles between Normal and Maximized; a minimized
            // window is left as it is.
            if (e.ClickCount == 2)
            {
                if (WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
                else if (WindowState == WindowState.Maximized)
                {
                    WindowState = WindowState.Normal;
                }
            }
            else
            {
                // DragMove throws unless the left button is down, for example on a right click, so
                // its exception is swallowed.
                try
                {
                    this.DragMove();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Обработчик нажатия кнопки закрытия окна
        /// </summary>
        /// <param name="sender">Отправитель сообщения</param>
        /// <param name="e">Параметры события</param>
        private void PART_CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
