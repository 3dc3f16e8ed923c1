/*
 * Creates one ChannelRtspRepository and one RecordFolderRepository along with the manager and
 * returns those same instances from its properties on every access.
 */
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository
{
    public class RepositoryManager : IRepositoryManager
    {
        private readonly IChannelRtspRepository _channelRtspRepository = new ChannelRtspRepository();
        private readonly IRecordFolderRepository _recordFolderRepository = new RecordFolderRepository();

        public IChannelRtspRepository ChannelRtspRepository
        {
            get { return _channelRtspRepository; }
        }

        public IRecordFolderRepository RecordFolderRepository
        {
            get { return _recordFolderRepository; }
        }
    }
}
