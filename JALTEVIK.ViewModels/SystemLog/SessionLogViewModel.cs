/*
 * Fills Records with user session records from a date range based on the Days setting. Each
 * InitStartSearch call replaces the previous result.
 */
using System;
using System.Collections.ObjectModel;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.ViewModels.SystemLog
{
    public class SessionLogViewModel : ISessionLogViewModel
    {
        private readonly IUserHistoryRepository _userHistoryRepository;

        public SessionLogViewModel(IUserHistoryRepository userHistoryRepository, ISessionLogSettingsViewModel sessionLogSettingsViewModel)
        {
            _userHistoryRepository = userHistoryRepository;
            SessionLogSettingsViewModel = sessionLogSettingsViewModel;
            Records = new ObservableCollection<UserHistoryRecord>();
        }

        public ObservableCollection<UserHistoryRecord> Records { get; private set; }

        public ISessionLogSettingsViewModel SessionLogSettingsViewModel { get; private set; }

        public void InitStartSearch()
        {
            var now = DateTime.Now;
            Records.Clear();
            // The range starts at midnight Days-1 days back and ends now, so today counts as one
            // of the days. With Days = 7 on the 10th, it starts at the 4th at 00:00.
            foreach (var record in _userHistoryRepository.Find(now.Date.AddDays(1 - SessionLogSettingsViewModel.Days), now, null))
                Records.Add(record);
        }
    }
}
