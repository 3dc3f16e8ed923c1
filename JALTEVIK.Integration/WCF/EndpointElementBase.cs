/*
 * Supplies WCF endpoint settings from appSettings, falling back to net.tcp and port 8000 when a
 * key is absent.
 */
using System.Configuration;

namespace JALTEVIK.Integration.WCF
{
    /// <summary>
    /// Конфигурация Endpoint для работы WCF
    /// </summary>
    public class EndpointElementBase
    {
        private const string DefaultProtocol = "net.tcp";
        private const ushort DefaultPort = 8000;
        public string Protocol
        {
            get
            {
                // The setting is read on every access, so a change in configuration is picked up
                // without caching.
                if (ConfigurationManager.AppSettings["WcfProtocol"] != null)
                    return ConfigurationManager.AppSettings["WcfProtocol"];
                return DefaultProtocol;
            }
        }
        public virtual ushort Port
        {
            get
            {
                if (ConfigurationManager.AppSettings["WcfPort"] != null)
                {
                    // ushort.Parse throws for a non-numeric or out-of-range value, so "70000" or
                    // "abc" fails instead of falling back to the default.
                    return ushort.Parse(ConfigurationManager.AppSettings["WcfPort"]);
                }
                return DefaultPort;
            }
        }
        /// <summary>
        /// Security has no default and stays null unless set.
        /// </summary>
        public string Security { get; set; }
    }
}
