using System;
using System.Net;
using System.Net.Sockets;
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
    /// WcfStarter opens on localhost (protocol WcfProtocol from the test config, a free port).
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
            WcfStarter.StartHosts(Endpoint, null);
            // Mono's metadata listener leaves a transaction scope open on the thread that opened it
            Transaction.Current = null;
        }

        /// <summary>
        /// The configured endpoint (WcfProtocol from the test config) on a free port, so that test runs
        /// of other checkouts on this machine do not clash
        /// </summary>
        public class FreePortEndpoint : EndpointElementBase
        {
            private readonly ushort _port;

            public FreePortEndpoint()
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                _port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
            }

            public override ushort Port
            {
                get { return _port; }
            }
        }

        public static readonly EndpointElementBase Endpoint = new FreePortEndpoint();

        public static EndpointAddress Address(string service)
        {
            return new EndpointAddress(WcfAutomationHelper.GetUri(service, Endpoint.Protocol, Endpoint.Port, "localhost"));
        }
    }
}
