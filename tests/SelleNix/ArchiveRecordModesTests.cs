/*
 * Checks RecordModesViewModel, which shows one row for each channel of the perimeter, grouped by
 * device, and saves each row's schedule type, schedule and stream through RecordModeRepository.
 * Each test builds a second view model over the same database to show that copied modes were
 * written to storage and were not only held in memory. The schedules view model is shared by both
 * view models, so schedules added in a test are the ones the mode rows can point at.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels.Archive;
using JALTEVIK.ViewModels.Archive.Interface;
using Tests.Installer;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class ArchiveRecordModesTests
    {
        private readonly SchedulesViewModel _schedules;

        public ArchiveRecordModesTests()
        {
            // xUnit builds a new instance for each test, so each test runs on a newly created
            // database.
            TestDatabase.Create();
            _schedules = new SchedulesViewModel(new ScheduleRepository());
        }

        private RecordModesViewModel NewViewModel()
        {
            return new RecordModesViewModel(new ArchivePerimeter(2, 1), _schedules, new RecordModeRepository());
        }

        [Fact]
        public void ModeIsCopiedToChosenChannelsAndKeptInTheDatabase()
        {
            _schedules.AddScheduleCommand.Execute(null);
            var night = _schedules.Schedules.Last();
            var viewModel = NewViewModel();
            // ArchivePerimeter(2, 1) is expected to give two devices with two channels and one
            // channel, which makes three rows in ChannelCollection.
            Assert.Equal(new[] { 2, 1 }, viewModel.DeviceCollection.Select(d => d.ChannelCollection.Count()));
            var source = viewModel.ChannelCollection[0];
            source.SelectedScheduleType = ScheduleType.ScheduleMode;
            source.SelectedSchedule = night;
            source.RecordableStream = source.Streams.Last();

            // The target list includes the source itself and leaves out the row at index 1, so
            // that channel keeps Off.
            viewModel.CopyChannelMode(source, new ObservableCollection<IRecordModeChannelViewModel> { source, viewModel.ChannelCollection[2] });

            var read = NewViewModel().ChannelCollection;
            Assert.Equal(new[] { ScheduleType.ScheduleMode, ScheduleType.Off, ScheduleType.ScheduleMode }, read.Select(c => c.SelectedScheduleType).ToArray());
            Assert.Same(night, read[2].SelectedSchedule);
            Assert.Equal(StreamTypes.SecondStream, read[2].RecordableStream.StreamType);
            // Once a saved mode points at the schedule, the schedule counts as used.
            Assert.True(_schedules.IsScheduleUsedInSystem(night.Id));
        }

        [Fact]
        public void ModeOfTheSelectedChannelGoesToAllChannels()
        {
            var viewModel = NewViewModel();
            // With no channel selected, the first call is expected to leave every channel Off.
            viewModel.CopyModeToAllChannels();
            Assert.All(viewModel.ChannelCollection, c => Assert.Equal(ScheduleType.Off, c.SelectedScheduleType));

            viewModel.SelectedChannelViewModel = viewModel.ChannelCollection[1];
            viewModel.SelectedChannelViewModel.SelectedScheduleType = ScheduleType.OnAlways;
            // The second call copies OnAlways from the selected row, and a fresh view model
            // confirms that all three channels were saved.
            viewModel.CopyModeToAllChannels();

            Assert.All(NewViewModel().ChannelCollection, c => Assert.Equal(ScheduleType.OnAlways, c.SelectedScheduleType));
        }
    }
}
