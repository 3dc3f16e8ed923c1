namespace SelleNix.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    using JALTEVIK.ViewModels.SystemLog;

    using SelleNix.Helpers;

    /// <summary>
    /// Окно настроек журнала сеансов
    /// </summary>
    public partial class SessionLogSettingsWindow
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SessionLogSettingsWindow()
        {
            this.InitializeComponent();
            new UnresizeWindowHelper(this);
        }

        /// <summary>
        /// Окно скрывается вместо закрытия; несохранённые изменения настроек отбрасываются
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            var viewModel = this.DataContext as ISessionLogSettingsViewModel;
            if (viewModel != null)
            {
                viewModel.Reset();
            }
        }

        /// <summary>
        /// Обработчик события State
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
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
            if (e.ClickCount == 2)
            {
                this.WindowState = this.WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
            }
            else
            {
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
