// Temporary: the types below stand until the branches that own them land (integration: 010 Starter,
// WcfStarter, EndpointElementBase, AccountHelper, RecordFolder, SdkWrapper). This file is deleted by
// the merge that brings them; nothing here is meant to stay.
using System;
using System.Security.Principal;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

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

namespace JALTEVIK.BusinessLogic.Security
{
    public static class AccountHelper
    {
        public static IIdentity CurrentUserIdentity { get; internal set; }

        public static string CurrentUserIdentityName
        {
            get { return CurrentUserIdentity == null ? null : CurrentUserIdentity.Name; }
        }
    }
}

namespace JALTEVIK.BusinessLogic.Archive
{
    public class RecordFolder : IRecordFolder
    {
        public int Id { get; set; }
        public string Path { get; set; }
        public long MaxSize { get; set; }
        public bool IsAccessible { get; set; }
    }
}

namespace SdkWrapper
{
    public class JalteVikSdkWrapperException : Exception
    {
        public int ErrorNumber { get; private set; }
    }
}

