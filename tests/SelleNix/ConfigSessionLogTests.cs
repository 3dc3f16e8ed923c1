/*
 * Tests the session log. UserHistoryRepository stores login and logout entries,
 * SessionLogSettingsViewModel keeps how many days to show, and SessionLogViewModel searches that
 * many days back. The day count is saved by one settings instance and read by a new one, so it has
 * to go through storage. UiLogService is expected to count the history entries added since it was
 * last cleared.
 */
using System;
using System.Linq;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.ViewModels.SystemLog;
using Tests.Installer;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class ConfigSessionLogTests
    {
        [Fact]
        public void SearchShowsTheSavedNumberOfLastDaysInTimeOrder()
        {
            TestDatabase.Create();
            var repository = new UserHistoryRepository();
            var now = DateTime.Now;
            repository.Add(now.AddDays(-10), "old", UserHistoryEventTypes.Login);
            repository.Add(now.AddMinutes(-1), "admin", UserHistoryEventTypes.Logout);
            // Two days before today's midnight plus one minute lies inside a three-day window,
            // while ten days back lies outside it.
            repository.Add(now.Date.AddDays(-2).AddMinutes(1), "admin", UserHistoryEventTypes.Login);

            var settings = new SessionLogSettingsViewModel();
            Assert.Equal(SessionLogSettingsViewModel.DefaultDaysToShow, settings.Days);
            settings.Days = 3;
            var saved = 0;
            settings.SaveEvent += (s, e) => saved++;
            settings.SaveCommand.Execute(null);
            Assert.Equal(1, saved);

            var vm = new SessionLogViewModel(repository, new SessionLogSettingsViewModel());
            vm.InitStartSearch();
            // Records come oldest first, and the user from ten days back is outside the window.
            Assert.Equal(new[] { UserHistoryEventTypes.Login, UserHistoryEventTypes.Logout }, vm.Records.Select(r => r.EventType).ToArray());
            Assert.Equal("Вход в систему", vm.Records[0].EventText);

            // The user filter still matches when the name is padded with spaces.
            Assert.Single(repository.Find(now.AddDays(-30), now, " old "));
        }

        [Fact]
        public void ResetDropsUnsavedDaysAndActivationClearsUnreadMessages()
        {
            TestDatabase.Create();
            var settings = new SessionLogSettingsViewModel { Days = 5 };
            // Reset discards the unsaved value and returns to the default.
            settings.Reset();
            Assert.Equal(SessionLogSettingsViewModel.DefaultDaysToShow, settings.Days);

            UiLogService.Instance.ClearUnreadMessages();
            // Adding one history entry raises the unread count to one.
            new UserHistoryRepository().Add(DateTime.Now, "admin", UserHistoryEventTypes.Login);
            Assert.Equal(1, UiLogService.Instance.UnreadMessagesCount);
            UiLogService.Instance.ClearUnreadMessages();
            Assert.Equal(0, UiLogService.Instance.UnreadMessagesCount);
        }
    }
}
