using System;
using System.ServiceModel;
using System.Transactions;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.Data;
using JALTEVIK.Integration;
using JALTEVIK.Integration.WCF;

namespace Tests.Integration
{
    /// <summary>
    /// Services loaded as SelleNix loads them after login, on a new database, and the hosts that
    /// WcfStarter opens on localhost (protocol and port from the test config: WcfProtocol, WcfPort).
    /// </summary>
    public class IntegrationServiceFixture
    {
        public readonly string DatabasePath;

        public IntegrationServiceFixture()
        {
            var records = IntegrationDatabase.Create();
            DatabasePath = Database.Path;
            var container = IoCService.IoCService.Instance;
            var archiveSettings = container.Get<IArchiveSettings>();
            archiveSettings.Load();
            archiveSettings.DefaultRecordFolder.Path = records;
            archiveSettings.Save();
            container.Get<ISystemPerimeter>().Load();
            container.Get<IArchiveManager>().Restore();
            container.Get<IRuleService>().Load();
            new Starter().Start(false);
            WcfStarter.StartHosts(new EndpointElementBase(), null);
            // Mono's metadata listener leaves a transaction scope open on the thread that opened it
            Transaction.Current = null;
        }

        public static EndpointAddress Address(string service)
        {
            var config = new EndpointElementBase();
            return new EndpointAddress(WcfAutomationHelper.GetUri(service, config.Protocol, config.Port, "localhost"));
        }
    }
}
