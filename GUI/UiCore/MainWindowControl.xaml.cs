/*
 * Builds the main window's code-behind. On construction it loads the XAML and runs a Starter, then
 * gives the navigation tabs, time controls and video panel one shared mediator and registers each
 * one with it. It then merges a theme dictionary, applies the saved theme name, sets Russian
 * culture, hooks input events and sets the data context. Dispose releases only the video panel.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using GUI.Client.MVVM.UiCore.MainWindowControl;
using GUI.Settings;
using GUI.UiCore.Mediator;
using JALTEVIK.ViewModels.Controls.Utils;
using JALTEVIK.Controls.Filter;
using JALTEVIK.Controls.Resources;
using JALTEVIK.Controls.Utils;
using System.Windows.Controls;

namespace GUI.UiCore
{
    public partial class MainWindowControl : IDisposable
    {
        /// <summary>
        /// One instance serves all three panels, so they all reach each other through the same
        /// object.
        /// </summary>
        private readonly MainWindowMediator _mediator = new MainWindowMediator();

        public MainWindowControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it uses tabsControl, TimeControls and
            // VideoPanel, which the XAML creates.
            Initialize();
        }

        private void Initialize()
        {
            new Starter().Start();

            tabsControl.Initialize(FindFileLocation.Local, false);
            tabsControl.Mediator = _mediator;
            TimeControls.Mediator = _mediator;
            VideoPanel.Mediator = _mediator;

            _mediator.AddControl(MainWindowControlTypes.NavigationPanel, tabsControl);
            _mediator.AddControl(MainWindowControlTypes.TimePanel, TimeControls);
            _mediator.AddControl(MainWindowControlTypes.VideoPanel, VideoPanel);

            ResourceDictionary dictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/Theme;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) };
            // The dictionary joins the application-wide resources, so it reaches every window, not
            // just this control.
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
            ThemeManager.ApplicationThemeName = ApplicationSettings.Instance.ApplicationThemeName;

            // Sets culture on the constructing thread only; other threads keep their own.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");

            PreviewKeyDown += MainWindowPreviewKeyDown;
            MouseLeftButtonDown += MainWindowControl_MouseLeftButtonDown;
            BusyIndicatorViewModel viewModel = new BusyIndicatorViewModel
                                               {
                                                   Title = UiCoreResource.ExportBusyIndicatorLocalArchiveTitle
                                               };
            DataContext = new MainWindowControlViewModel(viewModel);
            // The same view model object is given to the DataContext and the mediator.
            _mediator.BusyIndicator = viewModel;
        }

        private void MainWindowControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
          
        }

        private void MainWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling Tab in the tunnelling preview phase stops it before child controls see it,
            // so Tab does not move focus.
            if (e.Key == Key.Tab)
                e.Handled = true;
        }

        public void Dispose()
        {
            VideoPanel.Dispose();
        }
    }
}
