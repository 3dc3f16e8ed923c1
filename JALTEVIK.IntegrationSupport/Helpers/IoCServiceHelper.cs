/*
 * Gives static access to the business services that the integration code uses, each read from the
 * IoC container singleton by its interface. Nothing is cached: every property access asks the
 * container again, so callers get whatever instance it holds at that moment. The authorization
 * check uses AccountController, the perimeter and PTZ code use SystemPerimeter, and the perimeter
 * report uses RepositoryManager for RTSP links. ArchiveSettings, SystemPerimeter, SystemLog and
 * AlarmWindowMessageService are the four passed to RuleService for alarm rules.
 */
using IoCService;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.SystemLog;

namespace JALTEVIK.IntegrationSupport.Helpers
{
    public class IoCServiceHelper
    {
        /// <summary>
        /// Системный периметр
        /// </summary>
        public static ISystemPerimeter SystemPerimeter
        {
            get
            {
                return IoCService.IoCService.Instance.Get<ISystemPerimeter>();
            }
        }

        /// <summary>
        /// Менеджер архивов
        /// </summary>
        public static IArchiveManager ArchiveManager
        {
            get
            {
                return IoCService.IoCService.Instance.Get<IArchiveManager>();
            }
        }

        /// <summary>
        /// Менеджер хранилищ
        /// </summary>
        public static IRepositoryManager RepositoryManager
        {
            get
            {
                return IoCService.IoCService.Instance.Get<IRepositoryManager>();
            }
        }

        /// <summary>
        /// Контроллер аккаунтов
        /// </summary>
        public static IAccountController AccountController
        {
            get
            {
                // Both calls in the authorization check read this property, so each of them
                // resolves the controller from the container separately.
                return IoCService.IoCService.Instance.Get<IAccountController>();
            }
        }

        /// <summary>
        /// Контроллер архивов
        /// </summary>
        public static IArchiveController ArchiveController
        {
            get
            {
                return IoCService.IoCService.Instance.Get<IArchiveController>();
            }
        }

        /// <summary>
        /// Настройки архивирования
        /// </summary>
        public static IArchiveSettings ArchiveSettings
        {
            get { return IoCService.IoCService.Instance.Get<IArchiveSettings>(); }
        }

        /// <summary>
        /// Лог системы
        /// </summary>
        public static ISystemLog SystemLog
        {
            get { return IoCService.IoCService.Instance.Get<ISystemLog>(); }
        }

        /// <summary>
        /// Сервис для оператора тревоги
        /// </summary>
        public static IAlarmWindowMessageService AlarmWindowMessageService
        {
            get { return IoCService.IoCService.Instance.Get<IAlarmWindowMessageService>(); }
        }
    }
}
