/*
 * Static shortcuts to the player's business services. Each property asks the IoC container again
 * on every access and keeps no reference of its own, so every call sees whatever the container
 * currently returns.
 */
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace GUI.Client.Helpers
{
    /// <summary>
    /// Службы бизнес-логики плеера из контейнера IoCService
    /// </summary>
    public static class IoCServiceHelper
    {
        public static ISystemPerimeter SystemPerimeter
        {
            get { return IoCService.IoCService.Instance.Get<ISystemPerimeter>(); }
        }

        public static IArchiveController ArchiveController
        {
            get { return IoCService.IoCService.Instance.Get<IArchiveController>(); }
        }

        public static IArchiveSettings ArchiveSettings
        {
            get { return IoCService.IoCService.Instance.Get<IArchiveSettings>(); }
        }
    }
}
