// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    public class ArchiveSettings : IArchiveSettings
    {
        public IRecordFolder DefaultRecordFolder { get { throw new NotImplementedException(); } }
        public string SnapShotFolder { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public void Load() { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
    }
}
