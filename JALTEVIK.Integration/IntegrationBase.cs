/*
 * Common base for the integration service classes; it gives each subclass the shared session
 * client, its own ServiceIntegration and a logger.
 */
using JALTEVIK.Integration.Session;
using JALTEVIK.IntegrationSupport;
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.Integration
{
    public abstract class IntegrationBase
    {
        protected readonly ISessionClient _sessionClient = SessionClient.Instance;
        protected readonly ServiceIntegration _serviceIntegration = new ServiceIntegration();

        protected readonly LoggerHelper _loggerHelper = new LoggerHelper();
    }
}
