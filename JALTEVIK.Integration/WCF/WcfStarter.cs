/*
 * Opens one WCF ServiceHost on localhost for each service registered in ServiceHolder, such as
 * those added by WcfRegister.FillWcfServiceHolder. Each host gets the configured protocol and
 * port, a binding from WcfAutomationHelper that uses the service's transfer mode, and a metadata
 * endpoint when none is configured. The hosts are neither returned nor stored here.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using JALTEVIK.IntegrationSupport;

namespace JALTEVIK.Integration.WCF
{
    public class WcfStarter
    {
        public static void StartHosts(EndpointElementBase config, NetTcpBindingElement netTcpBinding = null)
        {
            foreach (var item in ServiceHolder.Instance)
                OpenHost(config, item, netTcpBinding);
        }
        public static void OpenHost(EndpointElementBase config, ServiceHolder.Item serviceData, NetTcpBindingElement netTcpBinding = null)
        {
            string uri = WcfAutomationHelper.GetUri(serviceData.ServiceName, config.Protocol, config.Port, "localhost");
            ServiceHost host = new ServiceHost(serviceData.ServiceType, new[] { new Uri(uri) });
            
            var behavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            // PerCall gives every request a fresh service instance, and Single concurrency lets
            // each instance handle one call at a time.
            behavior.InstanceContextMode = InstanceContextMode.PerCall;
            behavior.ConcurrencyMode = ConcurrencyMode.Single;

            // The contract description is built from the registered interface type, such as
            // IIntegration, not from the service class.
            var contract = ContractDescription.GetContract(serviceData.ContractType);
            var binding = WcfAutomationHelper.GetBinding(config, serviceData.DataTransferMode, netTcpBinding);
            EndpointAddress address = WcfAutomationHelper.GetEndpointAddress(serviceData.ServiceName, "localhost", config);
            ServiceEndpoint endpoint = new ServiceEndpoint(contract, binding, address);
            host.AddServiceEndpoint(endpoint);

            // adding metadata for clients
            ServiceMetadataBehavior mdb = host.Description.Behaviors.Find<ServiceMetadataBehavior>();

            // Metadata is added only when the host has no ServiceMetadataBehavior; an existing one
            // is left as it is and no MEX endpoint is added.
            if (mdb == null)
            {
                ServiceMetadataBehavior publishedMdb = new ServiceMetadataBehavior();

                // HTTP GET metadata is enabled only for http; for tcp, metadata is reachable only
                // through the MEX endpoint, whose relative address resolves against the base
                // address.
                if (config.Protocol.Equals("http", StringComparison.InvariantCultureIgnoreCase))
                    publishedMdb.HttpGetEnabled = true;
                host.Description.Behaviors.Add(publishedMdb);

                // мы регистрируем этот тип, для них
                host.AddServiceEndpoint(
                    typeof(IMetadataExchange),
                    config.Protocol.ToLower().Contains("tcp") ?
                        MetadataExchangeBindings.CreateMexTcpBinding() :
                        MetadataExchangeBindings.CreateMexHttpBinding(),
                    "MEX");
            }
            
            // Open throws if the address is in use or the binding is invalid, which stops
            // StartHosts before later services start; the failed host is aborted.
            try
            {
                host.Open();
            }
            catch
            {
                host.Abort();
                throw;
            }
        }
    }
}
