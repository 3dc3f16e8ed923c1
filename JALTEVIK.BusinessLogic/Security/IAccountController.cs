using JALTEVIK.BusinessLogic.Security.Interfaces;

namespace JALTEVIK.BusinessLogic.Security
{
    /// <summary>
    /// Учётные записи: поиск пользователя, проверка пароля, вход и выход
    /// </summary>
    public interface IAccountController
    {
        /// <returns>null, если пользователя нет</returns>
        IUser FindUserByName(string userName);

        bool CheckPassword(int userId, string password);

        /// <summary>
        /// Вход пользователя; при успехе он становится текущим (AccountHelper)
        /// </summary>
        bool Login(string userName, string password);

        void Logout();
    }
}
