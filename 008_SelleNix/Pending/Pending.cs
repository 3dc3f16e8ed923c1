// Temporary: the types below stand until the integration branch brings 010 (Starter, WcfStarter,
// EndpointElementBase). This file is deleted by the merge that brings them; nothing here is meant to stay.
using System;

namespace JALTEVIK.Integration
{
    public class Starter
    {
        public virtual void Start(bool isRefreshPerimetr = false) { throw new NotImplementedException(); }
    }
}

namespace JALTEVIK.Integration.WCF
{
    public class EndpointElementBase
    {
    }

    public class WcfStarter
    {
        public static void StartHosts(EndpointElementBase config, object netTcpBinding = null) { throw new NotImplementedException(); }
    }
}
