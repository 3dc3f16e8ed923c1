/*
 * At construction the helper sets the window to NoResize and subscribes to StateChanged, which
 * puts a maximized window back to Normal. Minimizing still works. The window's subscription keeps
 * the helper alive for as long as the window lives.
 */
namespace SelleNix.Helpers
{
    using System;
    using System.Windows;

    /// <summary>
    /// Запрещает изменять размер окна: рамкой и разворачиванием на весь экран
    /// </summary>
    public class UnresizeWindowHelper
    {
        private readonly Window _window;

        public UnresizeWindowHelper(Window window)
        {
            _window = window;
            _window.ResizeMode = ResizeMode.NoResize;
            _window.StateChanged += WindowOnStateChanged;
        }

        private void WindowOnStateChanged(object sender, EventArgs e)
        {
            if (_window.WindowState == WindowState.Maximized)
                _window.WindowState = WindowState.Normal;
        }
    }
}
