using System.Windows;
using System.Windows.Controls;
using JALTEVIK.ViewModels.Security.Interface;

namespace SelleNix.Views.Security
{
    /// <summary>
    /// Окно входа в систему
    /// </summary>
    public partial class LoginWindow
    {
        public IAccountViewModel AccountModel { get; private set; }

        public LoginWindow(IAccountViewModel accountViewModel)
        {
            AccountModel = accountViewModel;
            DataContext = accountViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Ввод имени снимает отметку о неудачной попытке входа
        /// </summary>
        private void UserName_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            AccountModel.IsValidate = true;
        }

        /// <summary>
        /// PasswordBox не связывается с моделью, поэтому пароль передаётся при каждом изменении
        /// </summary>
        private void Password_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            AccountModel.Password = Password.Password;
            AccountModel.IsValidate = true;
        }

        /// <summary>
        /// До входа окно входа — главное окно программы, поэтому его закрытие завершает программу
        /// </summary>
        private void ExitButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
