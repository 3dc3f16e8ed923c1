// Placeholder: the next commits of the start issue give these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    public class ArchiveCleaner : IArchiveCleaner, IArchiveReserver
    {
        public void Reserve(IRecordFolder folder) { throw new NotImplementedException(); }

        public static void StartCleanEventRemovedByRing() { throw new NotImplementedException(); }
    }
}
