using System;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.Security.Interfaces;

namespace JALTEVIK.BusinessLogic.Security
{
    /// <summary>
    /// The blocked state lives only in this instance, not in the database, so a new instance starts
    /// unblocked.
    /// </summary>
    public class BlockService : IBlockService
    {
        private readonly IAccountController _accountController;
        private readonly IUserHistoryRepository _userHistoryRepository;

        public BlockService(IAccountController accountController, IUserHistoryRepository userHistoryRepository)
        {
            _accountController = accountController;
            _userHistoryRepository = userHistoryRepository;
        }

        public bool IsBlocked { get; private set; }

        public void Block(string userName)
        {
            // The state is set before the history write, so a failing write still leaves the
            // workplace blocked.
            IsBlocked = true;
            _userHistoryRepository.Add(DateTime.Now, userName, UserHistoryEventTypes.Block);
        }

        public bool UnBlock(IUser user, string password)
        {
            // The password of whichever user is passed unblocks; it is not compared with the name
            // given to Block.
            if (user == null || !_accountController.CheckPassword(user.Id, password))
                return false;
            IsBlocked = false;
            _userHistoryRepository.Add(DateTime.Now, user.Name, UserHistoryEventTypes.UnBlock);
            return true;
        }
    }
}
