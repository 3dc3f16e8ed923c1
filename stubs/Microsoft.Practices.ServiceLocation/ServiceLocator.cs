// Stand-in for CommonServiceLocator 1.x (namespace Microsoft.Practices.ServiceLocation, not served):
// hands every call on to the served CommonServiceLocator 2.0.5.
using System;

namespace Microsoft.Practices.ServiceLocation
{
    public static class ServiceLocator
    {
        public static CommonServiceLocator.IServiceLocator Current
        {
            get { return CommonServiceLocator.ServiceLocator.Current; }
        }

        public static void SetLocatorProvider(Func<CommonServiceLocator.IServiceLocator> newProvider)
        {
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(() => newProvider());
        }
    }
}
