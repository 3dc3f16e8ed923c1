using GalaSoft.MvvmLight.Threading;
using GUI.Client.Helpers;

namespace GUI.UiCore
{
    /// <summary>
    /// Запуск служб плеера: диспетчер UI, периметр (устройства и каналы архива) и настройки архива
    /// </summary>
    public class Starter
    {
        public void Start()
        {
            DispatcherHelper.Initialize();
            IoCServiceHelper.SystemPerimeter.Load();
            IoCServiceHelper.ArchiveSettings.Load();
        }
    }
}
