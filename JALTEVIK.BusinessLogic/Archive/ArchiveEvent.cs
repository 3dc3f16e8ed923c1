// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    public class ArchiveEvent : IArchiveEvent
    {
        public long Id { get { throw new NotImplementedException(); } }
        public Guid ExternalEvent { get { throw new NotImplementedException(); } }
    }
}
