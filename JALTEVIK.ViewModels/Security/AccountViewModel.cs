/*
 * Holds the login form's name and password and runs LoginCommand. Blank fields only set the
 * emptiness flags; otherwise IAccountController checks the credentials, the result goes into
 * IsValidate, and LoggedIn fires on success.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.ViewModels.Security.Interface;

namespace JALTEVIK.ViewModels.Security
{
    /// <summary>
    /// Модель представления входа пользователя
    /// </summary>
    public class AccountViewModel : ViewModelBase, IAccountViewModel
    {
        private readonly IAccountController _accountController;

        private string _userName;

        private string _password;

        /// <summary>
        /// Starts true so no credentials error shows before the first attempt.
        /// </summary>
        private bool _isValidate = true;

        private bool _isUserNameEmpty;

        private bool _isPasswordEmpty;

        public AccountViewModel(IAccountController accountController)
        {
            _accountController = accountController;
            LoginCommand = new RelayCommand(Login);
        }

        public event EventHandler LoggedIn;

        public string UserName
        {
            get { return _userName; }
            set { Set(ref _userName, value); }
        }

        public string Password
        {
            get { return _password; }
            set { Set(ref _password, value); }
        }

        public ICommand LoginCommand { get; private set; }

        public bool IsValidate
        {
            get { return _isValidate; }
            set { Set(ref _isValidate, value); }
        }

        public bool IsUserNameEmpty
        {
            get { return _isUserNameEmpty; }
            private set { Set(ref _isUserNameEmpty, value); }
        }

        public bool IsPasswordEmpty
        {
            get { return _isPasswordEmpty; }
            private set { Set(ref _isPasswordEmpty, value); }
        }

        /// <summary>
        /// Пустые поля только отмечаются (контроллер не вызывается); имя берётся без пробелов по краям
        /// </summary>
        private void Login()
        {
            // Only the name is trimmed: " bob " logs in as bob, while the password is passed
            // exactly as typed.
            var userName = (UserName ?? string.Empty).Trim();
            IsUserNameEmpty = userName.Length == 0;
            IsPasswordEmpty = string.IsNullOrEmpty(Password);
            // Returning here leaves IsValidate at its previous value.
            if (IsUserNameEmpty || IsPasswordEmpty)
                return;

            IsValidate = _accountController.Login(userName, Password);
            if (!IsValidate)
                return;

            // Copying the handler first keeps an unsubscription between the null check and the
            // call from causing a null call.
            var handler = LoggedIn;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
