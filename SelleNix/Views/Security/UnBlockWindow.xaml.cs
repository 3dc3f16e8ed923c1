/*
 * Code-behind for an unlock dialog whose name and password fields give the same focus feedback as
 * a login form. Unlocking goes through injected services rather than a view-model command. The
 * click looks up the trimmed name with the account controller and passes that user and the
 * password to the block service. The window closes only once the service no longer reports
 * IsBlocked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.Security.Interfaces;
using JALTEVIK.ViewModels.Security.Interface;
using Path = System.Windows.Shapes.Path;

namespace SelleNix.Views.Security
{
    public partial class UnBlockWindow
    {
        /// <summary>
        /// Both services come from the constructor and are used only by the unlock click.
        /// </summary>
        private readonly IAccountController _accountController;
        private readonly IBlockService _blockService;

        public IAccountViewModel AccountModel { get; set; }

        public UnBlockWindow( 
            IAccountController accountController, 
            IBlockService blockService,
            IAccountViewModel accountViewModel)
        {
            _accountController = accountController;
            _blockService = blockService;
            AccountModel = accountViewModel;
            ShowInTaskbar = false;
            InitializeComponent();
            // DataContext is assigned after InitializeComponent, so XAML bindings have no model
            // until this line runs.
            DataContext = AccountModel;
        }

        private void ExitButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void UserName_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.Opacity = 1;
            }
        }

        private void UserName_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // A name of only spaces counts as empty; the box dims to 0.7 and the error icon
                // appears.
                if (string.IsNullOrEmpty(textBox.Text.Trim()))
                {
                    textBox.Opacity = 0.7;
                    UserNameErrorIcon.Visibility = Visibility.Visible;
                }
                else
                {
                    textBox.Opacity = 1;
                    UserNameErrorIcon.Visibility = Visibility.Hidden;
                }
            }
        }

        private void Password_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox != null)
            {
                passwordBox.Opacity = 1;
            }
        }

        private void Password_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox != null)
            {
                // The password is not trimmed, so a password of spaces counts as filled.
                if (string.IsNullOrEmpty(passwordBox.Password))
                {
                    passwordBox.Opacity = 0.7;
                    PasswordErrorIcon.Visibility = Visibility.Visible;
                }
                else
                {
                    passwordBox.Opacity = 1;
                    PasswordErrorIcon.Visibility = Visibility.Hidden;
                }
            }
        }
        private void LoginButton_OnMouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void LoginButton_OnMouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void UserName_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var account = DataContext as IAccountViewModel;
            // The cast yields null when DataContext is not an account model, and then nothing is
            // set.
            if (account != null) account.IsValidate = true;
        }

        private void Password_OnKeyDown(object sender, KeyEventArgs e)
        {
            var account = DataContext as IAccountViewModel;
            // Any key press sets IsValidate to true, even one that leaves the password unchanged.
            if (account != null) account.IsValidate = true;
        }

        private void LoginButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The typed name is trimmed before lookup, so " user1 " searches for "user1".
            var user = _accountController.FindUserByName(UserName.Text.Trim());
            // An unknown name returns with no message or icon change, leaving the window open.
            if (user == null) return;
            _blockService.UnBlock(user, Password.Password);
            // The service's own state decides the outcome: while it still reports blocked after
            // UnBlock, the window stays open for another try.
            if (!_blockService.IsBlocked)
            {
                Close();
            }
        }
    }
}
