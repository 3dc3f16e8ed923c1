/*
 * Main window with custom chrome. The constructor merges a shared theme dictionary and applies the
 * configured theme name. Once the native handle exists, the window removes its system menu. It
 * then handles dragging on the title part, double-click maximize or restore, and its own close,
 * maximize, minimize and restore buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using DevExpress.Xpf.Core;
using GUI.Settings;

namespace NorroRio
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		[DllImport("user32.dll")]
		static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		[DllImport("user32.dll")]
		static extern bool DestroyMenu(IntPtr hMenu);
		
		public MainWindow()
		{
			InitializeComponent();
			// Merged into the application-wide resources, so the styles apply to every window and
			// not just this one.
			var resources = new ResourceDictionary { Source = new Uri("pack://application:,,,/Theme;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) };
            Application.Current.Resources.MergedDictionaries.Add(resources);
		    ThemeManager.ApplicationThemeName = ApplicationSettings.Instance.ApplicationThemeName;
		}

		/// <summary>
		/// Этот метод удаляет системное меню формы
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSourceInitialized(EventArgs e)
		{
			// The native window handle exists only after source initialization, so the base call
			// must come before the handle is read.
			base.OnSourceInitialized(e);

			IntPtr hwnd = new WindowInteropHelper(this).Handle;
			// Passing false returns the window's current system menu instead of restoring the
			// default one.
			IntPtr hMenu = GetSystemMenu(hwnd, false);

			DestroyMenu(hMenu);
		}

		private void PartDragWidget_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// A double-click toggles only between Normal and Maximized; a Minimized state is left
			// as it is.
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
				// Returning here prevents the double-click from also starting a drag.
				return;
			}
			try
			{
				// DragMove throws InvalidOperationException when the left button is not down, for
				// example on a right-click; the catch swallows it.
				this.DragMove();
			}
			catch (Exception exception)
			{ 
			}
		}

		private void PART_CloseButton_OnClick(object sender, RoutedEventArgs e)
		{
                // The control is disposed before Close; because of the OnMainWindowClose shutdown
                // mode, closing this window ends the application.
                MainWindowControl.Dispose();
			    Close();
		}

		private void PART_Maximize_OnClick(object sender, RoutedEventArgs e)
		{
			WindowState = WindowState.Maximized;
		}

		private void PART_Minimize_OnClick(object sender, RoutedEventArgs e)
		{
			WindowState = WindowState.Minimized;
		}

		private void PART_Restore_OnClick(object sender, RoutedEventArgs e)
		{
			WindowState = WindowState.Normal;
		}
	}
}
