using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using JALTEVIK.IntegrationSupport;

namespace JALTEVIK.Integration.WCF
{
    public class WcfAutomationHelper
    {
        private const string http = "http";
        private const string tcp = "tcp";
        /// <summary>
        /// The scheme WCF expects for TCP endpoints; both tcp and net.tcp in the configuration map
        /// to it.
        /// </summary>
        private const string netTcp = "net.tcp";

        /// <summary>
        /// Gets host name from endpoint string 'http://hostname/webstreaming'
        /// </summary>
        /// <param name="wcfAddress"></param>
        /// <returns></returns>
        public static string GetHostFromAddress(string wcfAddress)
        {
            string uri = wcfAddress.Split(':')[1];
            // Trimming slashes and taking the first path segment turns '//hostname/webstreaming'
            // into 'hostname'.
            return uri.Trim('/').Split('/')[0];
        }
        /// <summary>
        /// Gets uri adress
        /// </summary>
        /// <param name="protocol">Protocol</param>
        /// <param name="hostName">Host name</param>
        /// <param name="port">Port</param>
        /// <param name="name">Service name</param>
        /// <returns></returns>
        public static string GetUri(string name, string protocol, ushort port, string hostName)
        {
            return string.Format("{0}://{1}:{2}/{3}", GetProtocol(protocol), hostName, port, name);
        }
        /// <summary>
        /// Gets Uri for metadata publishing on http://127.0.0.1:8080/mex
        /// </summary>
        /// <param name="name"></param>
        /// <param name="hostName"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static string GetUriMex(string name, string hostName, EndpointElementBase config)
        {
            if (String.Compare(config.Protocol, http, true) == 0)
            {
                return string.Format("{0}://{1}:{2}/{3}/mex", GetProtocol(config.Protocol), hostName, config.Port, name);
            }
            else
            {
                return string.Format("{0}://{1}/{2}/mex", GetProtocol(config.Protocol), hostName, name);
            }            
        }

        /// <summary>
        /// Gets uri adress
        /// </summary>
        /// <param name="protocol">Protocol</param>
        /// <param name="host">host name</param>
        /// <param name="port">Port</param>
        /// <returns></returns>
        public static string GetUri(string protocol, string host, ushort port)
        {
            return string.Format("{0}://{1}:{2}", GetProtocol(protocol), host, port);
        }
        public static string GetUri(string serviceTypeName, string protocol, string hostAndPort)
        {
            return string.Format("{0}://{1}/{2}", GetProtocol(protocol), hostAndPort, serviceTypeName);
        }
        /// <summary>
        /// Same format as GetUri(protocol, host, port): scheme, host and port with no path.
        /// </summary>
        public static string GetServerUri(string protocol, string host, ushort port)
        {
            return string.Format("{0}://{1}:{2}", GetProtocol(protocol), host, port);
        }

        /// <summary>
        /// Gets end point address
        /// </summary>
        /// <param name="serviceName">Service name</param>
        /// <param name="hostName">Host name</param>
        /// <param name="config">Configuration</param>
        /// <returns></returns>
        public static EndpointAddress GetEndpointAddress(string serviceName, string hostName, EndpointElementBase config)
        {
            Uri address = new Uri(GetUri(serviceName, config.Protocol, config.Port, hostName));
            return new EndpointAddress(address, new AddressHeader[] { });
        }
        /// <summary>
        /// Gets end point address
        /// </summary>
        /// <param name="serviceName">Service name</param>
        /// <param name="hostName">Host name</param>
        /// <param name="protocol">Protocol</param>
        /// <returns></returns>
        public static EndpointAddress GetEndpointAddress(string serviceName, string hostName, string protocol)
        {
            // Takes the port from a newly constructed EndpointElementBase, so the address uses
            // whatever Port that type carries by default, not a value from a passed configuration.
            Uri address = new Uri(GetUri(serviceName, protocol, new EndpointElementBase().Port, hostName));
            return new EndpointAddress(address, new AddressHeader[] { });
        }
        /// <summary>
        /// Return protocol
        /// </summary>
        /// <param name="protocol">Protocol</param>
        /// <returns></returns>
        public static string GetProtocol(string protocol)
        {
            // Lower-casing makes 'HTTP', 'Tcp' and 'NET.TCP' acceptable; a null protocol throws
            // NullReferenceException here.
            protocol = protocol.ToLower();
            if (protocol == tcp || protocol == netTcp)
                return netTcp;
            if (protocol == http)
                return http;
            // Anything else, including 'https', is rejected, and the message shows the lower-cased
            // value.
            throw new ArgumentException(string.Format("Protocol {0} is not allowed", protocol), "protocol");
        }
        /// <summary>
        /// Gets Binding object for configurating service's connection
        /// </summary>
        /// <param name="config">Service configuration</param>
        /// <param name="transferMode">Transfer mode</param>
        /// <param name="tcpBinding">Additional parameters if used tcp protocol</param>
        /// <returns></returns>
        public static Binding GetBinding(EndpointElementBase config, TransferMode transferMode, NetTcpBindingElement tcpBinding = null)
        {
            // TCP
            if (String.Compare(config.Protocol, tcp, true) == 0 || String.Compare(config.Protocol, netTcp, true) == 0)
            {
                // The protocol is matched here directly rather than through GetProtocol, but with
                // the same accepted set.
                NetTcpBinding binding = new NetTcpBinding();

                // Int32.MaxValue removes the practical limit on received message size and, below,
                // on XML depth, string length, bytes per read and array length, so large documents
                // are not rejected by quota checks.
                binding.MaxReceivedMessageSize = Int32.MaxValue;

                // Twelve-hour timeouts keep long operations and idle connections from being cut
                // off by the much shorter WCF defaults.
                binding.SendTimeout = new TimeSpan(12, 0, 0);
                binding.ReceiveTimeout = new TimeSpan(12, 0, 0);
                binding.CloseTimeout = new TimeSpan(12, 0, 0);

                #region Reader quotas

                binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                binding.ReaderQuotas.MaxDepth = Int32.MaxValue;

                #endregion

                // Buffered or Streamed, as registered for the service in ServiceHolder and passed
                // through by WcfStarter.
                binding.TransferMode = transferMode;

                // MaxConnections and ListenBacklog are copied only when a NetTcpBindingElement is
                // supplied; otherwise the binding's defaults stay.
                if (tcpBinding != null)
                {
                    binding.MaxConnections = tcpBinding.MaxConnections;
                    binding.ListenBacklog = tcpBinding.ListenBacklog;
                }

                // Security is matched case-insensitively: 'transport' gives Windows-authenticated,
                // encrypted and signed transport security, 'message' gives Windows message
                // credentials, and any other value, null included, turns security off.
                if (String.Compare(config.Security, "transport", true) == 0)
                {
                    binding.Security.Mode = SecurityMode.Transport;
                    binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                    binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
                }
                else if (String.Compare(config.Security, "message", true) == 0)
                {
                    binding.Security.Mode = SecurityMode.Message;
                    binding.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
                }
                else
                {
                    binding.Security.Mode = SecurityMode.None;
                }
                return binding;
            }

            // HTTP            
            if (String.Compare(config.Protocol, http, true) == 0)
            {
                BasicHttpBinding binding = new BasicHttpBinding();

                binding.MaxReceivedMessageSize = Int32.MaxValue;

                binding.SendTimeout = new TimeSpan(12, 0, 0);
                binding.ReceiveTimeout = new TimeSpan(12, 0, 0);
                binding.CloseTimeout = new TimeSpan(12, 0, 0);

                #region Reader quotas

                binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                binding.ReaderQuotas.MaxDepth = Int32.MaxValue;

                #endregion

                binding.TransferMode = transferMode;

                // HTTP recognizes only 'transport', with Windows credentials; 'message' and every
                // other value fall through to no security.
                if (String.Compare(config.Security, "transport", true) == 0)
                {
                    binding.Security.Mode = BasicHttpSecurityMode.Transport;
                    binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                }
                else
                {
                    binding.Security.Mode = BasicHttpSecurityMode.None;
                }
                return binding;
            }

            // Reached for any protocol other than tcp, net.tcp or http.
            throw new ArgumentException(string.Format("Protocol {0} is not allowed", config.Protocol), "protocol");
        }

        /// <summary>
        /// Gets Binding for Mex endpoint
        /// </summary>
        /// <param name="config">Service configuration</param>
        /// <returns></returns>
        public static Binding GetBindingMex(EndpointElementBase config)
        {
            // TCP
            if (String.Compare(config.Protocol, tcp, true) == 0 || String.Compare(config.Protocol, netTcp, true) == 0)
            {
                // Metadata bindings follow the same protocol test as GetBinding but ignore the
                // security setting.
                return MetadataExchangeBindings.CreateMexTcpBinding();
            }

            // HTTP            
            if (String.Compare(config.Protocol, http, true) == 0)
            {
                return MetadataExchangeBindings.CreateMexHttpBinding();
            }
            throw new ArgumentException(string.Format("Protocol {0} is not allowed", config.Protocol), "protocol");
        }
    }
}
