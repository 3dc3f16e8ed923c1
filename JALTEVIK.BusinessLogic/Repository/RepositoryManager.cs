// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository
{
    public class RepositoryManager : IRepositoryManager
    {
        public IChannelRtspRepository ChannelRtspRepository { get { throw new NotImplementedException(); } }
        public IRecordFolderRepository RecordFolderRepository { get { throw new NotImplementedException(); } }
    }
}
