/*
 * Runs the login flow through an AccountViewModel built on the container's account controller,
 * then the exit path, which writes a stop record and logs out. It also checks that the main window
 * view model's commands switch the visible view to the instances the container hands out. Both
 * tests use the IoCService singleton, so the controller, system log and view models they fetch
 * come from the same container.
 */
using System;
using IoCService;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Security;
using Tests.Installer;
using Tests.Integration;
using Xunit;

namespace Tests.SelleNix
{
    /// <summary>
    /// Login through the login window's view model and logout as App.OnExit does it.
    /// </summary>
    [Collection("Database")]
    public class StartLoginTests
    {
        [Fact]
        public void LoginRaisesLoggedInOnlyForTheRightPasswordAndExitLogsOut()
        {
            TestDatabase.Create();
            var container = IoCService.IoCService.Instance;
            var account = new AccountViewModel(container.Get<IAccountController>());
            var loggedIn = 0;
            account.LoggedIn += (sender, args) => loggedIn++;

            // A blank user name counts as empty; with both fields empty, IsValidate stays true and
            // only the empty-field flags are set.
            account.UserName = "  ";
            account.LoginCommand.Execute(null);
            Assert.True(account.IsUserNameEmpty);
            Assert.True(account.IsPasswordEmpty);
            Assert.True(account.IsValidate);

            // The user name is trimmed, and a wrong password clears IsValidate, raises no LoggedIn
            // and leaves nobody signed in.
            account.UserName = " admin ";
            account.Password = "wrong";
            account.LoginCommand.Execute(null);
            Assert.False(account.IsUserNameEmpty);
            Assert.False(account.IsPasswordEmpty);
            Assert.False(account.IsValidate);
            Assert.Null(AccountHelper.CurrentUserIdentity);
            Assert.Equal(0, loggedIn);

            account.Password = "admin";
            // The right password raises LoggedIn once and sets the current identity.
            account.LoginCommand.Execute(null);
            Assert.True(account.IsValidate);
            Assert.Equal(1, loggedIn);
            Assert.Equal("admin", AccountHelper.CurrentUserIdentityName);

            // OnExit for a signed-in user
            container.Get<ISystemLog>().AddLogRecord(DateTime.Now, SystemLogEventTypes.Stop, AccountHelper.CurrentUserIdentityName);
            container.Get<IAccountController>().Logout();
            Assert.Null(AccountHelper.CurrentUserIdentity);
            // The stop record keeps the user name, because it was written before Logout cleared
            // the identity.
            Assert.Equal("admin", IntegrationDatabase.Scalar("select user_name from system_log where event_type = @p0", (int)SystemLogEventTypes.Stop));
        }

        [Fact]
        public void MainWindowButtonsSwitchTheViewAfterAGarbageCollection()
        {
            TestDatabase.Create();
            var container = IoCService.IoCService.Instance;
            var main = container.Get<IMainWindowViewModel>();
            // A full collection with finalizers run comes before the commands, and view switching
            // is expected to keep working after it.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            main.ShowAppSettingsCommand.Execute(null);
            // Each command shows the same instance that the container returns.
            Assert.Same(container.Get<IAppSettingsViewModel>(), main.VisibleViewModel);
            main.ShowSurveillanceCommand.Execute(null);
            Assert.Same(container.Get<ISurveillanceViewModel>(), main.VisibleViewModel);
        }
    }
}
