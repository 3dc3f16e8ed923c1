using System;
using System.Windows.Input;

namespace JALTEVIK.ViewModels.Security.Interface
{
    /// <summary>
    /// Вход пользователя: имя, пароль, команда входа и её состояния
    /// </summary>
    public interface IAccountViewModel
    {
        /// <summary>
        /// Пользователь вошёл
        /// </summary>
        event EventHandler LoggedIn;

        string UserName { get; set; }

        string Password { get; set; }

        /// <summary>
        /// Проверяет имя и пароль через IAccountController; при успехе поднимает LoggedIn
        /// </summary>
        ICommand LoginCommand { get; }

        /// <summary>
        /// false после неудачной попытки входа (неверное имя или пароль); окна возвращают true при вводе
        /// </summary>
        bool IsValidate { get; set; }

        /// <summary>
        /// При последней попытке входа имя пользователя было пустым
        /// </summary>
        bool IsUserNameEmpty { get; }

        /// <summary>
        /// При последней попытке входа пароль был пустым
        /// </summary>
        bool IsPasswordEmpty { get; }
    }
}
