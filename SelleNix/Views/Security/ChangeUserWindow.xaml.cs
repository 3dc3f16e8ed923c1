/*
 * Code-behind for a login dialog bound to an account view model. Focus handlers dim empty fields
 * to 0.7 opacity and show their error icons. Edits to either field set the model's IsValidate to
 * true. The login button copies the password into the model and runs its login command, and the
 * window closes when the model raises LoggedIn. Once loaded, the window shows a resource prefix
 * followed by the database helper's current version.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALTEVIK.ViewModels.Security.Interface;
using SelleNix.Properties;
using ExportImportUtilite.ExportImportHelpers;
using Path = System.Windows.Shapes.Path;

namespace SelleNix.Views.Security
{
    public partial class ChangeUserWindow
    {
        /// <summary>
        /// This is the same instance as DataContext; the click handler uses this property, while
        /// the edit handlers reach the model through DataContext.
        /// </summary>
        public IAccountViewModel AccountModel { get; set; }

        private void ExitButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public ChangeUserWindow(IAccountViewModel accountViewModel)
        {
            AccountModel = accountViewModel;
            DataContext = accountViewModel;
            // This is set before InitializeComponent, so a ShowInTaskbar value in the XAML would
            // override it.
            ShowInTaskbar = false;
            InitializeComponent();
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
                // The name is trimmed first, so a name of only spaces counts as empty and shows
                // the error icon.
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
                // The password is not trimmed, so a password made only of spaces counts as filled.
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
        /// <summary>
        /// The PasswordBox is not bound, so its password is handed to the view model before the
        /// login command runs; empty fields get their error icons. A successful login closes the window.
        /// </summary>
        private void LoginButton_OnClick(object sender, RoutedEventArgs e)
        {
            AccountModel.Password = Password.Password;
            // The handler is attached only around Execute, so the window closes only if the
            // command raises LoggedIn before Execute returns; a later raise finds no handler.
            AccountModel.LoggedIn += AccountModelOnLoggedIn;
            AccountModel.LoginCommand.Execute(null);
            AccountModel.LoggedIn -= AccountModelOnLoggedIn;
            // After the command runs, the icons follow the model's empty-field flags and replace
            // whatever the focus handlers showed.
            UserNameErrorIcon.Visibility = AccountModel.IsUserNameEmpty ? Visibility.Visible : Visibility.Hidden;
            PasswordErrorIcon.Visibility = AccountModel.IsPasswordEmpty ? Visibility.Visible : Visibility.Hidden;
        }

        private void AccountModelOnLoggedIn(object sender, System.EventArgs e)
        {
            Close();
        }

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded, after InitializeComponent has created the named text block.
            TextBlockVersionProgram.Text = Properties.Resources.ProgramVersion + DatabaseHelper.GetCurrentVersion(); 
        }
    }
}
