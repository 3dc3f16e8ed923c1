/*
 * Shows a standard message box on the UI thread and closes it after a fixed delay by finding a
 * top-level window by its caption and sending it WM_CLOSE. Show only creates an instance, and all
 * the work happens in the constructor. The timer is started before the box is shown, because
 * MessageBox.Show blocks until the box closes. If a window with the same caption already exists,
 * no new box is shown, but the new timer still closes that existing window.
 */
namespace SelleNix.Views
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;

    using GalaSoft.MvvmLight.Threading;

    using JALTEVIK.Utils.Timers;

    /// <summary>
    /// The auto closing message box.
    /// </summary>
    public class AutoClosingMessageBox
    {
        #region Constants

        private const int CloseDelaySeconds = 2;

        /// <summary>
        /// The Win32 WM_CLOSE message number.
        /// </summary>
        private const int WmClose = 0x0010;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoClosingMessageBox"/> class. 
        /// </summary>
        private AutoClosingMessageBox(string message, string caption)
        {
            // After CloseDelaySeconds, looks up the window by caption alone, so any top-level
            // window with that exact title is closed.
            var timer = new TimerAction(
                CloseDelaySeconds,
                () =>
                    {
                        var hWnd = FindWindow(null, caption);
                        if (hWnd != IntPtr.Zero)
                        {
                            SendMessage(hWnd, WmClose, IntPtr.Zero, IntPtr.Zero);
                        }
                    },
                false);
            timer.Start();

            var hWndMessageBox = FindWindow(null, caption);

            if (hWndMessageBox == IntPtr.Zero)
            {
                // CheckBeginInvokeOnUI runs the call at once on the UI thread or queues it there
                // from any other thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() => MessageBox.Show(Application.Current.MainWindow, message, caption));
            }
        }

        #endregion

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public static void Show(string message, string caption)
        {
            // The instance is not kept; the timer's closure holds the caption it needs.
            new AutoClosingMessageBox(message, caption);
        }
    }
}
