namespace JALTEVIK.BusinessLogic.Security.Interfaces
{
    /// <summary>
    /// Блокировка рабочего места: снимается паролем пользователя
    /// </summary>
    public interface IBlockService
    {
        bool IsBlocked { get; }

        /// <param name="userName">пользователь, заблокировавший рабочее место</param>
        void Block(string userName);

        /// <returns>true, если пароль верен и блокировка снята</returns>
        bool UnBlock(IUser user, string password);
    }
}
