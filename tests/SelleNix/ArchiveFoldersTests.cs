/*
 * Tests the archive folder view model against the test database, the archive fakes and real
 * repositories. xUnit builds a new instance for each test, so the constructor sets up a new root
 * folder beside the database with a default folder and a second folder, each with a quota.
 * NewViewModel wraps the same settings, repository and fake manager each time, so changes that one
 * view model applies are seen by the next. The tests cover the static folder checks, the drive
 * space held by quotas, applying quotas, refreshing record state and deleting folders.
 */
using System;
using System.IO;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels.Archive;
using JALTEVIK.ViewModels.Archive.Interface;
using Tests.Installer;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class ArchiveFoldersTests
    {
        /// <summary>
        /// Bytes per gigabyte as the view model counts them, so the quotas and the expected values
        /// here use its arithmetic.
        /// </summary>
        private const long Gb = RecordFolderViewModel.BytesInGb;
        private readonly string _root;
        private readonly ArchiveManagerFake _manager = new ArchiveManagerFake();
        private readonly RepositoryManager _repositoryManager = new RepositoryManager();
        private readonly ArchiveSettings _archiveSettings;

        /// <summary>
        /// Default folder "first" (1 GB quota) and folder "second" (2 GB) under a temp root; the
        /// perimeter has channels 11, 12 and 21.
        /// </summary>
        public ArchiveFoldersTests()
        {
            // The folders go beside the database file, on its drive, which the drive-space test
            // reads by the first letter of this root.
            _root = Path.GetDirectoryName(TestDatabase.Create());
            _archiveSettings = new ArchiveSettings(_repositoryManager);
            _archiveSettings.Load();
            _archiveSettings.DefaultRecordFolder.Path = Folder("first");
            _archiveSettings.DefaultRecordFolder.MaxSize = Gb;
            _archiveSettings.Save();
            // Added straight into the repository after the default is saved; the tests expect it
            // at index 1 of the view model's folders.
            _repositoryManager.RecordFolderRepository.Add(new RecordFolder { Path = Folder("second"), MaxSize = 2 * Gb });
        }

        private string Folder(string name)
        {
            // Creates the folder if it is missing and returns the full path, so calling it again
            // for the same name is harmless.
            var path = Path.Combine(_root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        private VideoArchiveViewModel NewViewModel()
        {
            // A new view model and a new perimeter with channels 11, 12 and 21 on each call; the
            // fake serves as both archive manager and reserver, so Calls collects what both roles
            // do.
            return new VideoArchiveViewModel(_archiveSettings, _repositoryManager, _manager, _manager, new ArchivePerimeter(2, 1), new RecordModeRepository());
        }

        [Fact]
        public void NewFolderChecksRefuseDuplicatesSubFoldersTheApplicationFolderAndQuotasOverFreeSpace()
        {
            var folders = NewViewModel().RecordFoldersViewModels;
            var first = Folder("first");

            // The comparison ignores case: the upper-cased path still counts as a duplicate.
            Assert.True(VideoArchiveViewModel.CheckDuplicateFolder(first.ToUpperInvariant(), folders));
            Assert.False(VideoArchiveViewModel.CheckDuplicateFolder(Folder("third"), folders));
            Assert.True(VideoArchiveViewModel.CheckFolderIsSubFolder(Path.Combine(first, "a", "b"), folders));
            // A folder is not its own sub-folder, and a sibling whose name only extends "first" is
            // not inside it.
            Assert.False(VideoArchiveViewModel.CheckFolderIsSubFolder(first, folders));
            Assert.False(VideoArchiveViewModel.CheckFolderIsSubFolder(first + "x", folders));
            // The video folder under the working directory counts as the application's own folder.
            Assert.True(VideoArchiveViewModel.IsApplicationFolder(Path.Combine(Directory.GetCurrentDirectory(), "video")));
            Assert.False(VideoArchiveViewModel.IsApplicationFolder(first));

            // The points checked give a lower bound of 5 and an upper bound of the second
            // argument: 4 and 101 fail against 100, 5 and 100 pass, and 5 fails against 4.
            Assert.False(VideoArchiveViewModel.IsArchiveSpaceCorrect(4, 100));
            Assert.True(VideoArchiveViewModel.IsArchiveSpaceCorrect(5, 100));
            Assert.True(VideoArchiveViewModel.IsArchiveSpaceCorrect(100, 100));
            Assert.False(VideoArchiveViewModel.IsArchiveSpaceCorrect(101, 100));
            Assert.False(VideoArchiveViewModel.IsArchiveSpaceCorrect(5, 4));
        }

        [Fact]
        public void SpaceLeftForNewQuotasIsTheDriveFreeSpaceLessTheUnfilledQuotas()
        {
            var viewModel = NewViewModel();
            // One MiB written into "second" counts as used space there.
            File.WriteAllBytes(Path.Combine(Folder("second"), "record.dat"), new byte[1024 * 1024]);
            viewModel.RefreshRecordFoldersInfo();

            var driveSpace = viewModel.DrivesSpaces[_root.Substring(0, 1)];
            // Reserved equals the drive's real free space minus what the view model reports: the 1
            // GB and 2 GB quotas less the 1 MiB already written, so about 3 GB minus 1 MiB; the 64
            // MiB margin either side absorbs other disk activity between the two reads.
            var reserved = DriveHelper.GetFreeSpaceOnDrive(_root) - driveSpace.FreeSpace;
            Assert.InRange(reserved, 3 * Gb - 1024 * 1024 - 64 * 1024 * 1024, 3 * Gb - 1024 * 1024 + 64 * 1024 * 1024);
            Assert.Equal(1024 * 1024, viewModel.RecordFoldersViewModels[1].UsedArchiveSpace);
        }

        [Fact]
        public void ApplyKeepsTheSavedQuotaOfAFolderBeingRecordedAndAppliesTheOthers()
        {
            var viewModel = NewViewModel();
            var first = viewModel.RecordFoldersViewModels[0];
            var second = viewModel.RecordFoldersViewModels[1];
            // Marking "first" as recording makes Apply keep its saved 1 GB quota despite the edit
            // to 0.
            _manager.RecordingFolders.Add(first.Path);
            first.ArchiveSpaceInGb = 0;
            second.ArchiveSpaceInGb = 1;
            Assert.True(viewModel.SettingsChanged);

            viewModel.ApplyCommand.Execute(null);

            Assert.Equal(Gb, first.ArchiveSpace);
            // Only "second" is reserved, with its new 1 GB quota; the recording folder gets no
            // reserve call.
            Assert.Equal(new[] { "reserve " + second.Path + " " + Gb }, _manager.Calls);
            // Both stored quotas are now 1 GB: "first" kept its old value and "second" took the
            // new one.
            Assert.Equal(new[] { Gb, Gb }, _repositoryManager.RecordFolderRepository.GetAll().Select(f => f.MaxSize).ToArray());
            Assert.False(viewModel.SettingsChanged);
        }

        [Fact]
        public void RefreshShowsTheRecordStateOfModesChangedOnTheRecordModesTab()
        {
            var viewModel = NewViewModel();
            var folder = viewModel.RecordFoldersViewModels[0];
            var channel = folder.ChannelViewModels.OfType<ChannelViewModel>().First();
            Assert.Equal(ChannelViewModel.NoRecordText, channel.IsRecordedStatus);

            // A second view model over a new perimeter and new repositories acts as the other tab;
            // the two share no objects, so Refresh has to pick up the change from storage, and the
            // channel is found by Id because the device Guids differ.
            var modes = new RecordModesViewModel(new ArchivePerimeter(2, 1), new SchedulesViewModel(new ScheduleRepository()), new RecordModeRepository());
            modes.ChannelCollection.First(c => c.ChannelModel.Id == channel.ChannelModel.Id).SelectedScheduleType = ScheduleType.OnAlways;
            viewModel.RefreshCommand.Execute(null);

            Assert.Equal(ChannelViewModel.RecordText, channel.IsRecordedStatus);
            // Only channel 11 records, so one channel on one device.
            Assert.Equal(1, folder.RecordedChannelsCount);
            Assert.Equal(1, folder.RecordedDevicesCount);
        }

        [Fact]
        public void DeletedFolderPassesItsChannelsOnAndTakesItsRecordingsOnlyWhenAsked()
        {
            var viewModel = NewViewModel();
            var first = viewModel.RecordFoldersViewModels[0];
            var second = viewModel.RecordFoldersViewModels[1];
            // The channel moves from "first" to "second", and Apply stores that assignment before
            // the delete.
            var moved = first.ChannelViewModels[0];
            first.ChannelViewModels.Remove(moved);
            second.ChannelViewModels.Add(moved);
            viewModel.ApplyCommand.Execute(null);

            // Deleting without removing recordings keeps the directory, and all three channels go
            // back to the only remaining folder.
            viewModel.DeleteRecordFolder(second, false);
            Assert.True(Directory.Exists(Path.Combine(_root, "second")));
            Assert.Equal(3, viewModel.RecordFoldersViewModels.Single().ChannelViewModels.Count);

            var third = new RecordFolder { Path = Folder("third") };
            _repositoryManager.RecordFolderRepository.Add(third);
            viewModel = NewViewModel();
            // Deleting the default folder together with its recordings removes its directory, and
            // "third" becomes the default both in the repository and in the settings.
            viewModel.DeleteRecordFolder(viewModel.RecordFoldersViewModels[0], true);

            Assert.False(Directory.Exists(Path.Combine(_root, "first")));
            Assert.Equal(third.Path, _repositoryManager.RecordFolderRepository.GetDefault().Path);
            Assert.Equal(third.Path, _archiveSettings.DefaultRecordFolder.Path);
            // A new view model shows all three channels under the single remaining folder, so the
            // reassignment was stored and not only shown.
            Assert.Equal(3, NewViewModel().RecordFoldersViewModels.Single().ChannelViewModels.Count);
        }
    }
}
