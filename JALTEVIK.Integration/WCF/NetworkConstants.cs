/*
 * Names of the two WCF integration services.
 */
namespace JALTEVIK.Integration.WCF
{
    public class NetworkConstants
    {
        public const string Integration = "Integration";
        public const string IntegrationVideoStreaming = "IntegrationVideoStreaming";
    }
}
