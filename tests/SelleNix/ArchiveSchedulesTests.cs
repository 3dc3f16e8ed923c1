/*
 * Covers schedule editing. SchedulesViewModel adds, names, saves and deletes schedules through
 * ScheduleRepository, SchedulesCopyViewModel copies interval lists between the day slots of the
 * selected schedule, and Schedule.IsActive answers whether a moment falls inside one of its
 * intervals. Each test gets a fresh database and view model and edits the Schedule object that Add
 * returns. It then saves, or reads the repository again, to see what reached the database.
 * DailySchedules is indexed from Monday at 0, so Wednesday is 2 and Saturday is 5.
 */
using System;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels.Archive;
using Tests.Installer;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class ArchiveSchedulesTests
    {
        private readonly SchedulesViewModel _viewModel;

        public ArchiveSchedulesTests()
        {
            TestDatabase.Create();
            _viewModel = new SchedulesViewModel(new ScheduleRepository());
        }

        private Schedule Add()
        {
            // Adding a schedule also selects it, which is how the helper gets hold of the new
            // object.
            _viewModel.AddScheduleCommand.Execute(null);
            return (Schedule)_viewModel.SelectedSchedule;
        }

        [Fact]
        public void SavedIntervalsAndHolidaysAreReadBack()
        {
            var schedule = Add();
            schedule.Name = "Ночь";
            _viewModel.SelectedDailySchedule = _viewModel.SaturdaySchedule;
            var copy = new SchedulesCopyViewModel(_viewModel);
            // Applying the copy window with its initial mode while Saturday is open is expected to
            // leave Saturday with one interval ending at 23:59:59 and Friday with none.
            copy.Initialization();
            copy.ApplyCommand.Execute(null);
            schedule.HolidayDateCollection.Add(new DateTime(2026, 1, 7));
            // The name, holiday and intervals reach the database only on SaveCommand, which is why
            // the check below reads through a new repository.
            _viewModel.SaveCommand.Execute(null);

            var read = new ScheduleRepository().GetAll().Single(s => s.Id == schedule.Id);
            Assert.Equal("Ночь", read.Name);
            Assert.Equal(new DateTime(2026, 1, 7), read.HolidayDateCollection.Single());
            var interval = read.DailySchedules[5].ScheduleIntervals.Single();
            Assert.Equal(new TimeSpan(23, 59, 59), interval.End);
            Assert.Empty(read.DailySchedules[4].ScheduleIntervals);
        }

        [Fact]
        public void NamesOfOtherSchedulesAreRefusedAndNewNamesAreNumbered()
        {
            var first = Add();
            var second = Add();
            Assert.Equal(SchedulesViewModel.NewScheduleName, first.Name);
            Assert.Equal(SchedulesViewModel.NewScheduleName + " 2", second.Name);

            // The duplicate check looks only at other schedules and compares case-sensitively, so
            // a schedule may keep its own name and an upper-cased copy of another name is
            // accepted.
            Assert.True(_viewModel.IsScheduleNameUsed(second.Id, first.Name));
            Assert.False(_viewModel.IsScheduleNameUsed(first.Id, first.Name));
            Assert.False(_viewModel.IsScheduleNameUsed(second.Id, first.Name.ToUpper()));
        }

        [Fact]
        public void ScheduleInUseOrPermanentIsNotDeleted()
        {
            var used = Add();
            var free = Add();
            // A saved mode that refers to a schedule makes that schedule used even when the mode's
            // type is Off.
            new RecordModeRepository().Save(new RecordMode { ChannelId = 11, ScheduleType = ScheduleType.Off, ScheduleId = used.Id });
            // The list already holds one permanent schedule before any Add.
            var permanent = _viewModel.Schedules.Single(s => s.IsPermanent);

            Assert.True(_viewModel.IsScheduleUsedInSystem(used.Id));
            Assert.False(_viewModel.IsScheduleUsedInSystem(free.Id));
            _viewModel.DeleteScheduleById(used.Id);
            _viewModel.DeleteScheduleById(permanent.Id);
            _viewModel.DeleteScheduleById(free.Id);

            var ids = new ScheduleRepository().GetAll().Select(s => s.Id).ToList();
            // Only the free, non-permanent schedule is removed, from the database and from the
            // view model list alike, and the remaining ids come back in this order.
            Assert.Equal(new[] { permanent.Id, used.Id }, ids);
            Assert.Equal(ids, _viewModel.Schedules.Select(s => s.Id));
        }

        [Fact]
        public void CopyWindowCopiesTheOpenDayToWeekdaysOrFromAnotherDay()
        {
            var schedule = Add();
            schedule.DailySchedules[0].ScheduleIntervals.Add(new ScheduleInterval(new TimeSpan(8, 0, 0), new TimeSpan(9, 0, 0), null));
            _viewModel.SelectedDailySchedule = _viewModel.MondaySchedule;
            var copy = new SchedulesCopyViewModel(_viewModel);
            var applied = 0;
            // Counts OnApply events, and each apply raises one.
            copy.OnApply += (s, e) => applied++;

            // With Monday open, this mode copies Monday's 8:00 interval to all seven weekdays and
            // leaves the holiday slot empty.
            copy.SelectedCopyMode = ScheduleCopyMode.CopySelectedDailyScheduleToAllDays;
            copy.ApplyCommand.Execute(null);
            Assert.All(schedule.DailySchedules.Take(7), d => Assert.Equal(new TimeSpan(8, 0, 0), d.ScheduleIntervals.Single().Start));
            Assert.Empty(_viewModel.HolidaySchedule.ScheduleIntervals);

            _viewModel.SelectedDailySchedule = _viewModel.HolidaySchedule;
            // With the holiday slot open, this mode takes Friday's intervals, which the previous
            // step set to 8:00 to 9:00.
            copy.SelectedCopyMode = ScheduleCopyMode.CopySelectedDailyScheduleFromFriday;
            copy.ApplyCommand.Execute(null);
            Assert.Equal(new TimeSpan(9, 0, 0), _viewModel.HolidaySchedule.ScheduleIntervals.Single().End);
            Assert.Equal(2, applied);
        }

        [Fact]
        public void ScheduleIsActiveInItsDayIntervalsAndOnHolidaysByTheHolidayDay()
        {
            var schedule = new Schedule();
            schedule.DailySchedules[2].ScheduleIntervals.Add(new ScheduleInterval(new TimeSpan(8, 0, 0), new TimeSpan(23, 59, 59), null));
            var wednesday = new DateTime(2026, 1, 7);

            Assert.True(schedule.IsActive(wednesday.AddHours(8)));
            // The last millisecond of the day is expected to be active even though it lies past
            // the 23:59:59 end.
            Assert.True(schedule.IsActive(wednesday.AddDays(1).AddMilliseconds(-1)));
            // One millisecond before the interval start is outside it.
            Assert.False(schedule.IsActive(wednesday.AddHours(8).AddMilliseconds(-1)));
            // This moment is 8:00 on the following Tuesday, a day slot with no intervals.
            Assert.False(schedule.IsActive(wednesday.AddDays(7).AddHours(8).AddDays(-1)));

            schedule.HolidayDateCollection.Add(wednesday);
            // On a holiday date the weekday intervals stop applying and the empty holiday slot is
            // used, so 9:00 is inactive, while the same weekday a week later is active again.
            Assert.False(schedule.IsActive(wednesday.AddHours(9)));
            Assert.True(schedule.IsActive(wednesday.AddDays(7).AddHours(9)));
        }
    }
}
