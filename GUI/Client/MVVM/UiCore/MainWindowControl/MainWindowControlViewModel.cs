using JALTEVIK.ViewModels.Controls.Utils;

namespace GUI.Client.MVVM.UiCore.MainWindowControl
{
    /// <summary>
    /// Модель главной панели плеера: индикатор занятости выгрузки архива
    /// </summary>
    public class MainWindowControlViewModel
    {
        public MainWindowControlViewModel(IBusyIndicatorViewModel busyIndicator)
        {
            BusyIndicator = busyIndicator;
        }

        public IBusyIndicatorViewModel BusyIndicator { get; private set; }
    }
}
