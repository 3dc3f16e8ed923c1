/*
 * Code-behind for the alarm-rule copy window. It never really closes: closing and minimizing both
 * only hide it, so the same instance can be shown again. A press on the header starts a window
 * drag, and a double click toggles between Normal and Maximized. Each change of selection in the
 * rules list asks the view model to check the selection again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelleNix.Helpers;
using JALTEVIK.ViewModels.AlarmRules;

namespace SelleNix.Views
{
    /// <summary>
    /// Окно копирования правил тревог
    /// </summary>
    public partial class AlarmRulesCopyView
    {
        public AlarmRulesCopyView()
        {
            InitializeComponent();
            new UnresizeWindowHelper(this);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling keeps the window object alive. OnClosed is still raised by hand so that
            // Closed subscribers run, and then the window is only hidden.
            e.Cancel = true;
            OnClosed(e);
            Hide();
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            if (WindowState == WindowState.Minimized)
            {
                Hide();
            }
        }

        #region Управление окном

        private void PartDragWidget_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles only between Normal and Maximized; a minimized window is left
            // unchanged.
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
                try
                {
                    // DragMove throws when the left mouse button is not pressed, for example on a
                    // right click, and the empty catch ignores that.
                    DragMove();
                }
                catch (Exception){}
            }
        }

        private void PART_CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        /// <summary>
        /// The DataContext must implement IAlarmRulesCopyVm, or the cast below throws on every
        /// selection change.
        /// </summary>
        private void LbRules_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((IAlarmRulesCopyVm)DataContext).CheckIsSelected();
        }
    }
}
