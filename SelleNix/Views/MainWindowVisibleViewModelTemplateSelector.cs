/*
 * Picks the main window's content template by view model type, looking up the resource by key from
 * the container. Surveillance and app-settings view models each get their own template. Other
 * items, or a container that is not a FrameworkElement, get null.
 */
using System.Windows;
using System.Windows.Controls;
using JALTEVIK.ViewModels;

namespace SelleNix.Views
{
    public class MainWindowVisibleViewModelTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The surveillance check runs first, so an item that implements both interfaces gets
            // the surveillance template. FindResource throws if the key is missing.
            if (item is ISurveillanceViewModel)
            {
                var element = container as FrameworkElement;
                if (element != null)
                    return element.FindResource("SurveillanceViewModelDataTemplate") as DataTemplate;
            }
            if (item is IAppSettingsViewModel)
            {
                var element = container as FrameworkElement;
                if (element != null)
                    return element.FindResource("AppSettingsViewModelDataTemplate") as DataTemplate;
            }

            return null;
        }
    }
}
