/*
 * Exercises SurveillanceViewModel on the integration database, using two channels of one camera.
 * xUnit builds a new class instance for each fact, so the constructor recreates the database and
 * perimeter every time. Screen builds a fresh view model from whatever the database holds, which
 * lets a test reopen the screen to check what was stored. Add places cells in two steps:
 * CheckChangeNextSheme first grows the grid scheme when the position lies past it, then
 * AddSurveillanceCell puts the cell in. The facts cover free positions, growing and shrinking the
 * scheme, replacing, swapping and closing cells, recording, and saving, rewriting, reloading and
 * removing named layouts.
 */
using System;
using System.Linq;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Surveillance;
using Tests.Integration;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class SurveillanceViewModelTests
    {
        private readonly SystemPerimeter _perimeter;
        private readonly ArchiveManager _archive;
        private readonly IChannel _ptz, _fixed;

        /// <summary>
        /// Installer-made database with the integration perimeter: channels 1 (PTZ) and 2 of Camera.
        /// </summary>
        public SurveillanceViewModelTests()
        {
            // Create returns a folder path that becomes the default record folder used by
            // recordings started in these tests.
            var records = IntegrationDatabase.Create();
            var settings = new ArchiveSettings(new RepositoryManager());
            settings.DefaultRecordFolder.Path = records;
            _archive = new ArchiveManager(settings);
            _perimeter = new SystemPerimeter(new SystemLog());
            _perimeter.Load();
            // Both channels are resolved once from the loaded perimeter, and the tests compare
            // cell channels to them by reference.
            _ptz = _perimeter.GetChannel(IntegrationDatabase.Camera, 1, false);
            _fixed = _perimeter.GetChannel(IntegrationDatabase.Camera, 2, false);
        }

        /// <summary>
        /// Screen 0 as the program opens it, with its own grid manager over the database
        /// </summary>
        private SurveillanceViewModel Screen()
        {
            var schemes = new GridSchemeRepository();
            return new SurveillanceViewModel(new SurveillanceGridManager(schemes, new SurveillanceGridRepository(_perimeter, schemes)),
                new SurveillanceSystemGridRepository(_perimeter, schemes), new DeviceTreeViewModel(_perimeter), new RepositoryManager(), _archive);
        }

        /// <summary>
        /// Without the scheme check, a position outside the grid makes AddSurveillanceCell throw
        /// OverflowException, as the growth test shows.
        /// </summary>
        private static void Add(ISurveillanceViewModel vm, int position, IChannel channel)
        {
            vm.CheckChangeNextSheme(true, position);
            vm.AddSurveillanceCell(new SurveillanceCell(position, channel));
        }

        [Fact]
        public void FreePositionsSkipTakenCells()
        {
            var vm = Screen();
            Assert.Equal(0, vm.GetFirstFreePosition());
            Add(vm, 0, _ptz);
            Add(vm, 2, _fixed);
            Add(vm, 3, _fixed);
            // Cells sit at 0, 2 and 3, so 1 is the first gap and also the next free position after
            // 0.
            Assert.Equal(1, vm.GetFirstFreePosition());
            Assert.Equal(1, vm.GetNextFreePosition(0));
            // Past the last cell of the 2x2 grid: the caller grows the scheme.
            Assert.Equal(4, vm.GetNextFreePosition(1));
        }

        [Fact]
        public void AddingPastTheGridGrowsTheSchemeUntilTheLargest()
        {
            var vm = Screen();
            // A new screen starts on the four-cell scheme, and placing a cell at 4 moves it to the
            // nine-cell one.
            Assert.Equal(4, vm.SelectedGridScheme.CellCount);
            Add(vm, 4, _ptz);
            Assert.Equal(9, vm.SelectedGridScheme.CellCount);
            // Position 9 with growth off, position 25 with growth on, and a direct add at 9 all
            // throw OverflowException.
            Assert.Throws<OverflowException>(() => vm.CheckChangeNextSheme(false, 9));
            Assert.Throws<OverflowException>(() => vm.CheckChangeNextSheme(true, 25));
            Assert.Throws<OverflowException>(() => vm.AddSurveillanceCell(new SurveillanceCell(9, _fixed)));
        }

        [Fact]
        public void AddReplacesTheCellAtItsPositionAndCloseFreesIt()
        {
            var vm = Screen();
            Add(vm, 1, _ptz);
            vm.SelectedSurveillanceCellViewModel = vm.SurveillanceCellViewModelCollection[0];
            var first = vm.SurveillanceCellViewModelCollection[0];
            // Adding at an occupied position replaces the cell: the old view model stops playing,
            // and the selection that pointed at it is cleared.
            Add(vm, 1, _fixed);
            Assert.Single(vm.SurveillanceCellViewModelCollection);
            Assert.Same(_fixed, vm.SurveillanceCellViewModelCollection[0].SurveillanceCellModel.Channel);
            Assert.False(first.IsPlaying);
            Assert.Null(vm.SelectedSurveillanceCellViewModel);

            var moved = vm.SurveillanceCellViewModelCollection[0];
            // Closing with false removes the cell from the collection but leaves it playing, and
            // its position becomes free again.
            vm.CloseCell(moved, false);
            Assert.Empty(vm.SurveillanceCellViewModelCollection);
            Assert.True(moved.IsPlaying);
            Assert.Equal(0, vm.GetFirstFreePosition());
        }

        [Fact]
        public void SwappedCellsKeepTheirViewModelsAndRecording()
        {
            var vm = Screen();
            Add(vm, 0, _ptz);
            Add(vm, 1, _fixed);
            var dragged = vm.SurveillanceCellViewModelCollection.Single(c => c.SurveillanceCellModel.GridPosition == 0);
            var target = vm.SurveillanceCellViewModelCollection.Single(c => c.SurveillanceCellModel.GridPosition == 1);
            // Recording is started on the target so the swap can show that a re-added view model
            // keeps recording.
            target.RecordCommand.Execute(null);

            // SurveillanceView's drop on cell 1 (OnDrop), then its drag source (same grid)
            vm.CloseCell(dragged, false);
            // Closing both cells first means neither AddSurveillanceCell lands on an occupied
            // position, which would replace and stop the other cell.
            vm.CloseCell(target, false);
            dragged.SurveillanceCellModel.GridPosition = 1;
            vm.AddSurveillanceCell(dragged);
            target.SurveillanceCellModel.GridPosition = 0;
            vm.AddSurveillanceCell(target);

            // The same objects come back at swapped positions, and the target is still recording.
            Assert.Same(target, vm.SurveillanceCellViewModelCollection.Single(c => c.SurveillanceCellModel.GridPosition == 0));
            Assert.Same(dragged, vm.SurveillanceCellViewModelCollection.Single(c => c.SurveillanceCellModel.GridPosition == 1));
            Assert.True(target.IsRecording);
            vm.StopRecordAllCellsCommand.Execute(null);
            Assert.False(target.IsRecording);
            // Stopping all cells also ends the archive row, so no archive_event is left without an
            // end_time.
            Assert.Equal(0L, IntegrationDatabase.Scalar("select count(*) from archive_event where end_time is null"));
        }

        [Fact]
        public void SmallerSchemeClosesCellsOutsideIt()
        {
            var vm = Screen();
            Add(vm, 0, _ptz);
            Add(vm, 3, _fixed);
            // The first scheme in the collection is smaller than the four-cell default, so the
            // cell at 3 is closed and the one at 0 stays.
            vm.SelectedGridScheme = vm.GridSchemeCollection.First();
            Assert.Equal(0, vm.SurveillanceCellViewModelCollection.Single().SurveillanceCellModel.GridPosition);
        }

        [Fact]
        public void SaveAsRefusesEmptyAndDuplicateNamesAndRewriteReplaces()
        {
            var vm = Screen();
            var saved = 0;
            vm.OnGridSave += (s, e) => saved++;
            Add(vm, 0, _ptz);
            // A blank name is rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => vm.SaveAsSurveillanceGridCommand.Execute(" "));
            vm.SaveAsSurveillanceGridCommand.Execute("Холл");
            Assert.Equal(1, saved);
            Assert.True(vm.IsRepositoryContainGrid(vm.CurrentSurveillanceGrid));

            Add(vm, 1, _fixed);
            // The name differs from the saved one only in letter case and is refused; the refused
            // save leaves the stored layout with its single cell.
            var ex = Assert.Throws<ArgumentException>(() => vm.SaveAsSurveillanceGridCommand.Execute("холл"));
            Assert.IsNotType<ArgumentNullException>(ex);
            Assert.Single(vm.SavedSurveillanceGridCollection);
            Assert.Single(vm.SavedSurveillanceGridCollection[0].Cells);

            vm.CurrentSurveillanceGrid.Name = "Холл";
            // Rewrite replaces the stored layout of the same name with the current two cells and
            // does not raise OnGridSave.
            vm.RewriteSurveillanceGridCommand.Execute(vm.CurrentSurveillanceGrid);
            Assert.Equal(2, vm.SavedSurveillanceGridCollection.Single().Cells.Count);
            Assert.Equal(1, saved);
        }

        [Fact]
        public void LayoutsAreKeptInTheDatabaseAndLoadedAgain()
        {
            var vm = Screen();
            // Position 4 grows the screen to the nine-cell scheme, which the reopened screen must
            // restore.
            Add(vm, 4, _ptz);
            vm.SurveillanceCellViewModelCollection[0].SelectStream(StreamTypes.FirstStream);
            vm.SurveillanceCellViewModelCollection[0].KeepAspectRatio = false;
            // The layout is saved with only the cell at 4; the cell added at 0 afterwards exists
            // only in the current grid.
            vm.SaveAsSurveillanceGridCommand.Execute("Двор");
            Add(vm, 0, _ptz);
            vm.WindowLeft = 10; vm.WindowTop = 20; vm.WindowWidth = 640; vm.WindowHeigth = 480;
            var recorded = vm.SurveillanceCellViewModelCollection.Single(c => c.SurveillanceCellModel.GridPosition == 0);
            recorded.RecordCommand.Execute(null);
            Assert.True(recorded.IsRecording);
            vm.StopRecordAllCellsCommand.Execute(null);
            // The screen is closed through its close event, after which a new Screen reads its
            // state back from the database.
            vm.RaiseSurvViewModelCloseEvent();
            Assert.False(recorded.IsRecording);
            Assert.Equal(0L, IntegrationDatabase.Scalar("select count(*) from archive_event where end_time is null"));

            var again = Screen();
            Assert.Equal(9, again.SelectedGridScheme.CellCount);
            // The reopened screen shows the current grid, including the unsaved cell at 0, along
            // with the stream choice and aspect setting saved for the cell at 4.
            Assert.Equal(new long[] { 0, 4 }, again.SurveillanceCellViewModelCollection.Select(c => c.SurveillanceCellModel.GridPosition).OrderBy(p => p));
            var cell = again.SurveillanceCellViewModelCollection.Single(c => c.SurveillanceCellModel.GridPosition == 4);
            Assert.Same(_ptz, cell.SurveillanceCellModel.Channel);
            Assert.Equal(StreamTypes.FirstStream, cell.SelectedMediaSource.Stream.StreamType);
            Assert.Equal("rtsp://localhost:8554/ch1/main", cell.SelectedMediaSource.MediaSource.Uri.OriginalString);
            Assert.False(cell.KeepAspectRatio);
            Assert.True(again.IsRepositoryContainGrid(again.CurrentSurveillanceGrid));
            Assert.Equal(new[] { 10.0, 20, 640, 480 }, new[] { again.WindowLeft, again.WindowTop, again.WindowWidth, again.WindowHeigth });

            // The saved layout keeps its one cell; choosing it again drops the unsaved one.
            Assert.Same(again.SavedSurveillanceGridCollection.Single(), again.SelectedSavedSurveillanceGrid);
            // Setting null first makes the next assignment a real change, so the saved layout is
            // applied again and the unsaved cell is dropped.
            again.SelectedSavedSurveillanceGrid = null;
            again.SelectedSavedSurveillanceGrid = again.SavedSurveillanceGridCollection.Single();
            Assert.Equal(4, again.SurveillanceCellViewModelCollection.Single().SurveillanceCellModel.GridPosition);
        }

        [Fact]
        public void RemovingALayoutNeedsConfirmation()
        {
            var vm = Screen();
            vm.SaveAsSurveillanceGridCommand.Execute("Склад");
            bool? answer = false;
            // The handler reads answer only when the event fires, so changing answer later changes
            // the reply to the next request.
            vm.ConfirmationRequest += (s, e) => e.AcceptAction = answer;
            vm.RemoveSurveillanceGridCommand.Execute(null);
            Assert.Single(vm.SavedSurveillanceGridCollection);
            answer = true;
            vm.RemoveSurveillanceGridCommand.Execute(null);
            Assert.Empty(vm.SavedSurveillanceGridCollection);
            Assert.False(vm.IsRepositoryContainGrid(vm.CurrentSurveillanceGrid));
            // A new repository over the database shows that the removal reached storage, not only
            // the in-memory collection.
            Assert.Empty(new SurveillanceGridRepository(_perimeter, new GridSchemeRepository()).GetAll());
        }
    }
}
