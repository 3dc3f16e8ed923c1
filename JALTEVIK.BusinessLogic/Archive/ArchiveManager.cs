// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    public class ArchiveManager : IArchiveManager
    {
        public void Restore() { throw new NotImplementedException(); }
        public void StopAllRec() { throw new NotImplementedException(); }
    }
}
