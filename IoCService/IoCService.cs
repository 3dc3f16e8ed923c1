/*
 * Builds one process-wide Ninject kernel, binds the business-logic services, repositories and view
 * models to their implementations, and exposes resolution through a lazily created singleton. The
 * static constructor creates the instance and then fills the kernel, so every binding is in place
 * before any caller can reach Get through Instance. The same kernel is also installed as the
 * CommonServiceLocator provider, so code that resolves through ServiceLocator sees the same
 * bindings and the same singleton objects as code that calls Get. Bindings marked InSingletonScope
 * produce one object per kernel, built on first request; unscoped bindings produce a new object on
 * every request.
 */
using System.Security.Cryptography;
using CommonServiceLocator.NinjectAdapter;
using GalaSoft.MvvmLight.Messaging;
using MediaSourcePlayer.MediaSource;
using Microsoft.Practices.ServiceLocation;
using Ninject;
using Ninject.Syntax;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Archive.ManualRecordController;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.Security.Interfaces;
using JALTEVIK.BusinessLogic.Settings.Builder;
using JALTEVIK.BusinessLogic.Settings.Facade;
using JALTEVIK.BusinessLogic.Settings.Manager;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.BusinessLogic.SystemMaintenance;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Archive;
using JALTEVIK.ViewModels.Archive.Interface;
using JALTEVIK.ViewModels.Controls.DownloadArchive;
using JALTEVIK.ViewModels.Controls.Utils;
using JALTEVIK.ViewModels.DeviceArchive;
using JALTEVIK.ViewModels.DeviceConfig;
using JALTEVIK.ViewModels.Security;
using JALTEVIK.ViewModels.Security.Interface;
using JALTEVIK.ViewModels.SystemLog;
using JALTEVIK.ViewModels.SystemTab;
using JALTEVIK.ViewModels.SystemTab.Interface;
using JALTEVIK.ViewModels.AlarmRules;
using JALTEVIK.ViewModels.AlarmWindow;
using JALTEVIK.ViewModels.Surveillance;

namespace IoCService
{
    public class IoCService
    {
        /// <summary>
        /// Assigned once inside RegisterIoc and never replaced, so both Get and the global
        /// ServiceLocator always resolve from this one kernel.
        /// </summary>
        private static IKernel _container;
        /// <summary>
        /// Set by the static constructor before RegisterIoc runs; the private constructor leaves
        /// this as the only instance.
        /// </summary>
        private static readonly IoCService _instance;
        public static IoCService Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The runtime runs this exactly once, before the first use of any static member such as
        /// Instance. If RegisterIoc throws, the type stays unusable and later accesses raise
        /// TypeInitializationException.
        /// </summary>
        static IoCService()
        {
            _instance = new IoCService();
            RegisterIoc();
        }

        /// <summary>
        /// Kept private so callers must go through Instance; the object holds no state of its own,
        /// as all resolution goes through the static kernel.
        /// </summary>
        private IoCService()
        {
        }

        /// <summary>
        /// Delegates to the kernel, which builds TClass by recursively resolving its constructor
        /// parameters from the bindings below. A concrete class with no explicit binding can still
        /// be built by Ninject's implicit self-binding, while an interface with no binding fails at
        /// this call.
        /// </summary>
        public TClass Get<TClass>() where TClass : class
        {
            return _container.Get<TClass>();
        }

        /// <summary>
        /// The order of the Bind calls does not matter, because Ninject resolves dependencies only
        /// when an object is requested. Every binding must, however, be registered before the first
        /// Get or ServiceLocator lookup that needs it.
        /// </summary>
        private static void RegisterIoc()
        {
            _container = new StandardKernel();
            // Service location
            var locator = new NinjectServiceLocator(_container);

            // The lambda captures the single locator, so each ServiceLocator.Current call returns
            // an adapter over this same kernel.
            ServiceLocator.SetLocatorProvider(() => locator);

            // ToSelf binds a concrete class to itself, letting callers request SystemLogCleaner
            // directly while the kernel still supplies its constructor dependencies.
            _container.Bind<SystemLogCleaner>().ToSelf().InSingletonScope();

            _container.Bind<IRecordPlanner>().To<RecordPlanner>().InSingletonScope();
            _container.Bind<ISystemPerimeter>().To<SystemPerimeter>().InSingletonScope();
            _container.Bind<ISystemLog>().To<SystemLog>().InSingletonScope();
            // No scope is given, so this repository is transient and a new instance is built for
            // each request or injected dependency.
            _container.Bind<IPasswordsForAuthenticationRepository>().To<PasswordsForAuthenticationRepositoryRepository>();
            _container.Bind<IArchiveSettings>().To<ArchiveSettings>().InSingletonScope();
            _container.Bind<IRecordThreadProvider>().To<RecordThreadProvider>();
            _container.Bind<IPackageRecordStrategyProvider>().To<PackageRecordStrategyProvider>();
            _container.Bind<IArchiveCleaner>().To<ArchiveCleaner>().InSingletonScope();
            _container.Bind<IRecordService>().To<RecordService>().InSingletonScope();
            _container.Bind<IArchiveEvent>().To<ArchiveEvent>().InSingletonScope();
            _container.Bind<IArchiveManager>().To<ArchiveManager>().InSingletonScope();
            _container.Bind<IArchiveWorker>().To<ArchiveWorker>().InSingletonScope();
            // IArchiveReserver is served by the same ArchiveCleaner class as IArchiveCleaner, but
            // it is a separate binding with its own singleton scope.
            _container.Bind<IArchiveReserver>().To<ArchiveCleaner>().InSingletonScope();
            _container.Bind<IRepositoryManager>().To<RepositoryManager>().InSingletonScope();
            _container.Bind<IAccountController>().To<AccountController>().InSingletonScope();
            _container.Bind<IUserManager>().To<UserManager>().InSingletonScope();
            _container.Bind<IRoleManager>().To<RoleManager>().InSingletonScope();
            _container.Bind<IPasswordHasher>().To<PasswordHasher>().InSingletonScope();
            _container.Bind<IValidator<IUser>>().To<UserValidator>().InSingletonScope();
            _container.Bind<IValidator<string>>().To<PasswordValidator>().InSingletonScope();
            _container.Bind<IArchiveController>().To<ArchiveController>().InSingletonScope();
            // Transient, so each consumer receives its own MD5Cng object and no HashAlgorithm
            // instance is shared between them.
            _container.Bind<HashAlgorithm>().To<MD5Cng>();
            _container.Bind<ManualRecordControllerManager>().To<ManualRecordControllerManager>().InSingletonScope();
            _container.Bind<IAliveLoggingService>().To<AliveLoggingService>().InSingletonScope();
            _container.Bind<IRuleService>().To<RuleService>().InSingletonScope();
            _container.Bind<ISystemStateManager>().To<SystemStateManager>().InSingletonScope();
            _container.Bind<IArchiveSettingsManager>().To<ArchiveSettingsManager>().InSingletonScope();
            _container.Bind<IBlockService>().To<BlockService>().InSingletonScope();
            _container.Bind<IArchiveWatcher>().To<ArchiveWatcher>().InSingletonScope();
            // The fully qualified name is needed because the namespaces imported above define two
            // IAlarmWindowSettings interfaces; the other one is bound to a view model further
            // down.
            _container.Bind<JALTEVIK.BusinessLogic.RuleService.IAlarmWindowSettings>().To<AlarmWindowSettings>().InSingletonScope();
            _container.Bind<IStartupManager>().To<StartupManager>().InSingletonScope();
            _container.Bind<IUserHistoryRepository>().To<UserHistoryRepository>().InSingletonScope();
            _container.Bind<IBusyIndicatorViewModel>().To<BusyIndicatorViewModel>().InSingletonScope();
            _container.Bind<IAutorunSettingsRepository>().To<AutorunSettingsRepository>().InSingletonScope();
            
            // Устанавливаем тип репозитория для IRepository<IGridScheme>
            _container.Bind<IRepository<IGridScheme>>().To<GridSchemeRepository>().InSingletonScope();
            _container.Bind<ISurveillanceSystemGridRepository>().To<SurveillanceSystemGridRepository>().InSingletonScope();
            _container.Bind<IRepository<ISurveillanceGrid>>().To<SurveillanceGridRepository>().InSingletonScope();
            _container.Bind<IDownloadArchiveVm>().To<DownloadArchiveVm>().InSingletonScope();
            // Page-control and fragment view models are transient, so each page or fragment that
            // requests one gets fresh state, unlike the singleton IDownloadArchiveVm.
            _container.Bind<IDownloadArchivePageControlVm>().To<DownloadArchivePageControlVm>();

            _container.Bind<IDownloadArchiveFragmentsVm>().To<DownloadArchiveFragmentsVm>();

            _container.Bind<ISurveillanceGridManager>().To<SurveillanceGridManager>().InSingletonScope();

            // These helpers are transient self-bindings, so the singleton DeviceSettingsFacade
            // receives its own copies when it is first built.
            _container.Bind<MediaSourceFactory>().ToSelf();
            _container.Bind<DeviceSettingsManagerHelper>().ToSelf();
            _container.Bind<DeviceSettingsBuilderHelper>().ToSelf();
            _container.Bind<IDeviceSettingsFacade>().To<DeviceSettingsFacade>().InSingletonScope();

            //ViewModels
            _container.Bind<IDeviceTreeViewModel>().To<DeviceTreeViewModel>();
            _container.Bind<IMainWindowViewModel>().To<MainWindowViewModel>().InSingletonScope();
            _container.Bind<IViewModelFactory>().To<ViewModelFactory>().InSingletonScope();
            _container.Bind<ISnapshotArchiveViewModel>().To<SnapshotArchiveViewModel>().InSingletonScope();
            _container.Bind<IAppSettingsViewModel>().To<AppSettingsViewModel>().InSingletonScope();
            _container.Bind<IAlarmRuleSettingsVm>().To<AlarmRuleSettingsVm>().InSingletonScope();
            _container.Bind<IUsersViewModel>().To<UsersViewModel>().InSingletonScope();
            _container.Bind<IUserViewModel>().To<UserViewModel>().InSingletonScope();
            _container.Bind<IAddDeviceViewModel>().To<AddDeviceViewModel>().InSingletonScope();
            _container.Bind<ISchedulesViewModel>().To<SchedulesViewModel>().InSingletonScope();
            _container.Bind<IAccountViewModel>().To<AccountViewModel>().InSingletonScope();
            // Log view models are transient, so every window that requests one starts from a fresh
            // view model instead of sharing state.
            _container.Bind<ISystemLogVm>().To<SystemLogVm>();
            _container.Bind<ISessionLogViewModel>().To<SessionLogViewModel>();
            _container.Bind<ISessionLogSettingsViewModel>().To<SessionLogSettingsViewModel>();
            _container.Bind<IRecordModesViewModel>().To<RecordModesViewModel>().InSingletonScope();
            _container.Bind<IAlarmWindowMessageService>().To<AlarmWindowMessageService>().InSingletonScope();
            _container.Bind<IAlarmWindowVm>().To<AlarmWindowVm>().InSingletonScope();
            _container.Bind<IDeviceConfigViewModel>().To<DeviceConfigViewModel>().InSingletonScope();
            _container.Bind<IVideoArchiveViewModel>().To<VideoArchiveViewModel>().InSingletonScope();
            _container.Bind<IDeviceArchivePlayBackViewModel>().To<DeviceArchivePlayBackViewModel>().InSingletonScope();
            // InTransientScope is written out here but behaves the same as leaving the scope
            // unset, giving a new settings view model per request.
            _container.Bind<JALTEVIK.ViewModels.AlarmWindow.IAlarmWindowSettings>().To<AlarmWindowSettingsVm>().InTransientScope();
            _container.Bind<ISystemLogSettingVm>().To<SystemLogSettingVm>().InTransientScope();
            _container.Bind<IAlarmRulesCopyVm>().To<AlarmRulesCopyVm>().InSingletonScope();
            _container.Bind<ISystemSettingsViewModel>().To<SystemSettingsViewModel>().InSingletonScope();
            _container.Bind<IAutorunViewModel>().To<AutorunViewModel>().InSingletonScope();
            _container.Bind<IRecordFilesVerifierViewModel>().To<RecordFilesVerifierViewModel>().InSingletonScope();
            _container.Bind<ISurveillanceViewModel>().To<SurveillanceViewModel>().InSingletonScope();

            // No scope is given, so each request constructs a new Messenger. Messages sent through
            // one Messenger object reach only the recipients registered on that same object.
            _container.Bind<IMessenger>().To<Messenger>();
        }
    }
}
