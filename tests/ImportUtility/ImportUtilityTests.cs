/*
 * Drives the import and export actions through ActionViewModel's start and stop commands on files
 * in a private temp folder. Each test checks the reported status, the progress, the copied bytes
 * and the _old backup file. A finished import replaces the target and keeps the previous file as a
 * backup. A stop during the copy restores the target and leaves no backup, and a missing source is
 * reported as a busy file. The last test reads the version of an empty database file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ExportImportUtilite.Actions;
using ExportImportUtilite.CustomEventArgs;
using ExportImportUtilite.ExportImportHelpers;
using ExportImportUtilite.Properties;
using JALTEVIK.Data;
using Xunit;

namespace Tests.ImportUtility
{
    [Collection("Database")]
    public class ImportUtilityTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N"));

        /// <summary>The main program's path (App's third argument): a workstation that is not running.</summary>
        private string MainProgram
        {
            // No file is ever created at this path.
            get { return Path.Combine(_folder, "SelleNix.exe"); }
        }

        private string MakeFile(string name, byte[] content)
        {
            Directory.CreateDirectory(_folder);
            var path = Path.Combine(_folder, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        private static byte[] Bytes(int length, byte seed)
        {
            // Each byte is i × 7 + seed, truncated to a byte, so seed 1 gives 1, 8, 15, ….
            // Different seeds give different contents that can be compared byte for byte.
            return Enumerable.Range(0, length).Select(i => (byte)(i * 7 + seed)).ToArray();
        }

        /// <summary>Starts the view model's command and waits for the finish or abort event.</summary>
        private static ActionEventArgs Run(ActionViewModel viewModel)
        {
            ActionEventArgs result = null;
            using (var done = new ManualResetEventSlim())
            {
                // Either event ends the wait and returns its args. If neither fires within 10 s,
                // the assert fails the test.
                viewModel.OperationFinished += (s, e) => { result = e; done.Set(); };
                viewModel.OperationAborted += (s, e) => { result = e; done.Set(); };
                viewModel.StartCommand.Execute(null);
                Assert.True(done.Wait(10000));
            }
            return result;
        }

        [Fact]
        public void ImportCopiesWithProgressReportsSuccessAndKeepsTheOldFileAsBackup()
        {
            // A 2.5 MB source replaces a 1000-byte target, so the two files' contents differ.
            var source = Bytes(2500000, 1);
            var old = Bytes(1000, 2);
            var target = MakeFile("JalteVik.sqlite", old);
            var viewModel = new ActionViewModel(new ImportAction(MakeFile("new.sqlite", source), target, MainProgram));

            var result = Run(viewModel);

            Assert.Equal(OperationStatuses.OperationSuccessfull, result.ActionStatus);
            Assert.Equal(Resources.OperationSuccesfulText, viewModel.CurrentAction);
            // Progress ends at 100, compared to six decimal places.
            Assert.Equal(100.0, viewModel.Progress, 6);
            Assert.Equal(source, File.ReadAllBytes(target));
            // The backup takes the target's name with _old added before the extension.
            Assert.Equal(old, File.ReadAllBytes(Path.Combine(_folder, "JalteVik_old.sqlite")));
        }

        [Fact]
        public void StopDuringTheCopyRestoresTheTargetAndReportsTheAbort()
        {
            var old = Bytes(1000, 3);
            var target = MakeFile("export.sqlite", old);
            var viewModel = new ActionViewModel(new ExportAction(MakeFile("JalteVik.sqlite", Bytes(3000000, 4)), target));
            // Stop runs on the first Progress change while StopCommand can still execute, which
            // cuts the copy short before it reaches 100.
            viewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Progress" && viewModel.StopCommand.CanExecute(null))
                    viewModel.StopCommand.Execute(null);
            };

            var result = Run(viewModel);

            Assert.Equal(OperationStatuses.AbortedByUser, result.ActionStatus);
            Assert.Equal(Resources.AbortedByUserText, viewModel.CurrentAction);
            Assert.True(viewModel.Progress < 100);
            Assert.Equal(old, File.ReadAllBytes(target));
            Assert.False(File.Exists(Path.Combine(_folder, "export_old.sqlite")));
            // Once the action has ended, the stop command can no longer run.
            Assert.False(viewModel.StopCommand.CanExecute(null));
        }

        [Fact]
        public void UnreadableSourceReportsFileIsBusyAndLeavesTheTarget()
        {
            var old = Bytes(1000, 5);
            var target = MakeFile("JalteVik.sqlite", old);
            // The source file does not exist. The action reports this as FileIsBusy with the
            // busy-database message and leaves the target untouched.
            var viewModel = new ActionViewModel(new ImportAction(Path.Combine(_folder, "missing.sqlite"), target, MainProgram));

            var result = Run(viewModel);

            Assert.Equal(OperationStatuses.FileIsBusy, result.ActionStatus);
            Assert.Equal(Resources.DatabaseIsBusyText, result.Message);
            Assert.Equal(old, File.ReadAllBytes(target));
        }

        [Fact]
        public void CurrentVersionOfADatabaseWithoutMarkerTableIsEmpty()
        {
            // Points the global Database.Path at a zero-byte file. This shared state is why the
            // class is in the "Database" collection.
            Database.Path = MakeFile("empty.sqlite", new byte[0]);
            Assert.Equal(string.Empty, DatabaseHelper.GetCurrentVersion());
        }
    }
}
