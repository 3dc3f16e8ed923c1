/*
 * Registers the two hosted services in ServiceHolder. Each entry gets its implementation type, its
 * contract, the name used as the URI path segment, and a transfer mode, and WcfStarter.StartHosts
 * later opens a host for each.
 */
using System.ServiceModel;
using JALTEVIK.Integration.Session;

namespace JALTEVIK.Integration.WCF
{
    public static class WcfRegister
    {
        /// <summary>
        /// Insert all services
        /// </summary>
        public static void FillWcfServiceHolder()
        {
            ServiceHolder.Instance.Add(typeof(Integration), typeof(IIntegration), "Integration", TransferMode.Buffered);
            ServiceHolder.Instance.Add(typeof(IntegrationVideoStreaming), typeof(IIntegrationVideoStreaming), "IntegrationVideoStreaming", TransferMode.Streamed);
        }
    }
}
