namespace SelleNix.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Practices.ServiceLocation;
    using JALTEVIK.ViewModels.SystemLog;

    /// <summary>
    /// Interaction logic for SystemLogView.xaml
    /// </summary>
    public partial class SystemLogView
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SystemLogView(ISystemLogVm systemLogViewModel)
        {
            this.InitializeComponent();

            // InitializeComponent has already run, so a null view model fails here before any
            // binding or title is set.
            if (systemLogViewModel == null)
            {
                throw new ArgumentNullException("systemLogViewModel");
            }

            // The view model is bound to the inner control only, not to the window, so the
            // window's own bindings do not see it.
            this.SystemLogControl.DataContext = systemLogViewModel;

            // The title is read once; later changes to Title on the view model do not update the
            // header or the window caption.
            this.txtHeaderBlock.Text = systemLogViewModel.Title;
            this.Title = systemLogViewModel.Title;
        }

        /// <summary>
        /// Обработчик закрытия окна
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The window is hidden instead of closed so it can be reused; OnClosed is raised by
            // hand so its handlers still run.
            e.Cancel = true;
            this.OnClosed(e);
            this.Hide();
        }

        /// <summary>
        /// Обработчик события State
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);

            // Minimizing hides the window, so it leaves the taskbar until shown again by code.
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
            // A double click toggles Normal and Maximized; any other click starts a drag.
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
                // DragMove throws when the left mouse button is not pressed, so the exception is
                // ignored.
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
            // Filters are reset only when the close button is used; closing by other means, such
            // as Alt+F4, keeps them, because OnClosing does not reset them.
            this.SystemLogControl.ResetFilters();
            Close();
        }

        /// <summary>
        /// Обработчик нажатия развернуть на весь экран
        /// </summary>
        /// <param name="sender">Отправитель сообщения</param>
        /// <param name="e">Параметры события</param>
        private void PART_Maximize_OnClick(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Обработчик нажатия свернуть окно
        /// </summary>
        /// <param name="sender">Отправитель сообщения</param>
        /// <param name="e">Параметры события</param>
        private void PART_Minimize_OnClick(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Обработчик нажатия возврата в нормальное положение окна
        /// </summary>
        /// <param name="sender">Отправитель сообщения</param>
        /// <param name="e">Параметры события</param>
        private void PART_Restore_OnClick(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Метод обновления VM
        /// </summary>
        public void RefreshVm()
        {
            // The control gets whatever instance the service locator gives now; the window title
            // set in the constructor is not refreshed.
            this.SystemLogControl.DataContext = ServiceLocator.Current.GetInstance<ISystemLogVm>();
        }
    }
}
