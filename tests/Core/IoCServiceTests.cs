using System;
using System.Linq;
using System.Security.Cryptography;
using GalaSoft.MvvmLight.Messaging;
using MediaSourcePlayer.MediaSource;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Archive.ManualRecordController;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.Security.Interfaces;
using JALTEVIK.BusinessLogic.Settings.Builder;
using JALTEVIK.BusinessLogic.Settings.Facade;
using JALTEVIK.BusinessLogic.Settings.Manager;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Archive.Interface;
using JALTEVIK.ViewModels.Controls.DownloadArchive;
using JALTEVIK.ViewModels.Controls.Utils;
using JALTEVIK.ViewModels.DeviceArchive;
using JALTEVIK.ViewModels.DeviceConfig;
using JALTEVIK.ViewModels.Security.Interface;
using JALTEVIK.ViewModels.SystemLog;
using JALTEVIK.ViewModels.SystemTab.Interface;
using JALTEVIK.ViewModels.AlarmRules;
using JALTEVIK.ViewModels.AlarmWindow;
using JALTEVIK.ViewModels.Surveillance;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// Checks the lifetime of every binding in the shared IoCService container: singletons must
    /// come back as the same instance, transients as a new one on each call.
    /// </summary>
    public class IoCServiceTests
    {
        /// <summary>
        /// Each type must resolve to an instance assignable to it, and a second resolution must
        /// return that same reference. Two IAlarmWindowSettings interfaces exist, so each is
        /// written with its namespace: this one is a singleton, the ViewModels one is transient.
        /// </summary>
        private static readonly Type[] Singletons =
        {
            typeof(SystemLogCleaner),
            typeof(IRecordPlanner),
            typeof(ISystemPerimeter),
            typeof(ISystemLog),
            typeof(IArchiveSettings),
            typeof(IArchiveCleaner),
            typeof(IRecordService),
            typeof(IArchiveEvent),
            typeof(IArchiveManager),
            typeof(IArchiveWorker),
            typeof(IArchiveReserver),
            typeof(IRepositoryManager),
            typeof(IAccountController),
            typeof(IUserManager),
            typeof(IRoleManager),
            typeof(IPasswordHasher),
            typeof(IValidator<IUser>),
            typeof(IValidator<string>),
            typeof(IArchiveController),
            typeof(ManualRecordControllerManager),
            typeof(IAliveLoggingService),
            typeof(IRuleService),
            typeof(ISystemStateManager),
            typeof(IArchiveSettingsManager),
            typeof(IBlockService),
            typeof(IArchiveWatcher),
            typeof(JALTEVIK.BusinessLogic.RuleService.IAlarmWindowSettings),
            typeof(IStartupManager),
            typeof(IUserHistoryRepository),
            typeof(IBusyIndicatorViewModel),
            typeof(IAutorunSettingsRepository),
            typeof(IRepository<IGridScheme>),
            typeof(ISurveillanceSystemGridRepository),
            typeof(IRepository<ISurveillanceGrid>),
            typeof(IDownloadArchiveVm),
            typeof(ISurveillanceGridManager),
            typeof(IDeviceSettingsFacade),
            typeof(IMainWindowViewModel),
            typeof(IViewModelFactory),
            typeof(ISnapshotArchiveViewModel),
            typeof(IAppSettingsViewModel),
            typeof(IAlarmRuleSettingsVm),
            typeof(IUsersViewModel),
            typeof(IUserViewModel),
            typeof(IAddDeviceViewModel),
            typeof(ISchedulesViewModel),
            typeof(IAccountViewModel),
            typeof(IRecordModesViewModel),
            typeof(IAlarmWindowMessageService),
            typeof(IAlarmWindowVm),
            typeof(IDeviceConfigViewModel),
            typeof(IVideoArchiveViewModel),
            typeof(IDeviceArchivePlayBackViewModel),
            typeof(IAlarmRulesCopyVm),
            typeof(ISystemSettingsViewModel),
            typeof(IAutorunViewModel),
            typeof(IRecordFilesVerifierViewModel),
            typeof(ISurveillanceViewModel)
        };

        /// <summary>
        /// Each type here must resolve to a fresh instance on every call. A binding moved between
        /// lifetimes must also move between these two lists.
        /// </summary>
        private static readonly Type[] Transients =
        {
            typeof(IPasswordsForAuthenticationRepository),
            typeof(IRecordThreadProvider),
            typeof(IPackageRecordStrategyProvider),
            typeof(HashAlgorithm),
            typeof(IDownloadArchivePageControlVm),
            typeof(IDownloadArchiveFragmentsVm),
            typeof(MediaSourceFactory),
            typeof(DeviceSettingsManagerHelper),
            typeof(DeviceSettingsBuilderHelper),
            typeof(IDeviceTreeViewModel),
            typeof(ISystemLogVm),
            typeof(ISessionLogViewModel),
            typeof(ISessionLogSettingsViewModel),
            typeof(JALTEVIK.ViewModels.AlarmWindow.IAlarmWindowSettings),
            typeof(ISystemLogSettingVm),
            typeof(IMessenger)
        };

        private static object Get(Type type)
        {
            // Get<T> is generic, so reflection binds it to a runtime Type. Looking the method up
            // by name alone throws if Get ever gains an overload.
            var get = typeof(IoCService.IoCService).GetMethod("Get").MakeGenericMethod(type);
            // Get<T> takes no arguments, hence the null argument array.
            return get.Invoke(IoCService.IoCService.Instance, null);
        }

        [Fact]
        public void EverySingletonBindingResolvesOnce()
        {
            // The container is the static Instance, so singletons created here stay alive for any
            // later test that uses it.
            foreach (var type in Singletons)
            {
                var first = Get(type);
                Assert.IsAssignableFrom(type, first);
                Assert.Same(first, Get(type));
            }
        }

        [Fact]
        public void EveryTransientBindingResolvesAnew()
        {
            foreach (var type in Transients)
            {
                var first = Get(type);
                Assert.IsAssignableFrom(type, first);
                Assert.NotSame(first, Get(type));
            }
        }

        [Fact]
        public void ServiceLocatorHandsOnToTheContainer()
        {
            var perimeter = IoCService.IoCService.Instance.Get<ISystemPerimeter>();
            // ServiceLocator.Current must hand requests on to this container: both routes have to
            // return the very same singleton.
            Assert.Same(perimeter, Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISystemPerimeter>());
        }
    }
}
