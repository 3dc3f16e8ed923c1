/*
 * Sets up the process in a fixed order: dispatcher, message texts, then the WCF service registry.
 * The perimeter and archive settings are loaded only when isRefreshPerimetr is true.
 */
using GalaSoft.MvvmLight.Threading;
using JALTEVIK.Integration.WCF;
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.Integration
{
    public class Starter
    {
        /// <summary>
        /// Метод, инициализирующий необходимые классы
        /// </summary>
        public virtual void Start(bool isRefreshPerimetr = false)
        {
            DispatcherHelper.Initialize();
            // Messages are filled before services are registered, so replies always find their
            // texts.
            MessageRegister.FillMessageHolder();
            WcfRegister.FillWcfServiceHolder();
            if (isRefreshPerimetr)
            {
                IoCServiceHelper.SystemPerimeter.Load();
                IoCServiceHelper.ArchiveSettings.Load();
            }
        }
    }
}
