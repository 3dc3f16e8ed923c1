using System;
using System.Linq;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Surveillance;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class SurveillanceViewModelTests : IDisposable
    {
        private readonly SurveillanceDatabase _db = new SurveillanceDatabase();
        private readonly SurveillanceGridManager _manager;

        public SurveillanceViewModelTests()
        {
            var schemes = new GridSchemeRepository();
            _manager = new SurveillanceGridManager(schemes, new SurveillanceGridRepository(_db.Perimeter, schemes));
        }

        public void Dispose()
        {
            _db.Dispose();
        }

        private SurveillanceViewModel Screen(int number = 0)
        {
            return new SurveillanceViewModel(number, _manager,
                new SurveillanceSystemGridRepository(_db.Perimeter, new GridSchemeRepository()),
                new DeviceTreeViewModel(_db.Perimeter), null);
        }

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
            Add(vm, 0, _db.Device[1]);
            Add(vm, 2, _db.Device[2]);
            Add(vm, 3, _db.Device[3]);
            Assert.Equal(1, vm.GetFirstFreePosition());
            Assert.Equal(1, vm.GetNextFreePosition(0));
            // Past the last cell of the 2x2 grid: the caller grows the scheme.
            Assert.Equal(4, vm.GetNextFreePosition(1));
        }

        [Fact]
        public void AddingPastTheGridGrowsTheSchemeUntilTheLargest()
        {
            var vm = Screen();
            Assert.Equal(4, vm.SelectedGridScheme.CellCount);
            Add(vm, 4, _db.Device[1]);
            Assert.Equal(9, vm.SelectedGridScheme.CellCount);
            Assert.Throws<OverflowException>(() => vm.CheckChangeNextSheme(false, 9));
            Assert.Throws<OverflowException>(() => vm.CheckChangeNextSheme(true, 25));
            Assert.Throws<OverflowException>(() => vm.AddSurveillanceCell(new SurveillanceCell(9, _db.Device[2])));
        }

        [Fact]
        public void AddReplacesTheCellAtItsPositionAndCloseFreesIt()
        {
            var vm = Screen();
            Add(vm, 1, _db.Device[1]);
            vm.SelectedSurveillanceCellViewModel = vm.SurveillanceCellViewModelCollection[0];
            var first = vm.SurveillanceCellViewModelCollection[0];
            Add(vm, 1, _db.Device[2]);
            Assert.Single(vm.SurveillanceCellViewModelCollection);
            Assert.Same(_db.Device[2], vm.SurveillanceCellViewModelCollection[0].SurveillanceCellModel.Channel);
            Assert.False(first.IsPlaying);
            Assert.Null(vm.SelectedSurveillanceCellViewModel);

            var moved = vm.SurveillanceCellViewModelCollection[0];
            vm.CloseCell(moved, false);
            Assert.Empty(vm.SurveillanceCellViewModelCollection);
            Assert.True(moved.IsPlaying);
            Assert.Equal(0, vm.GetFirstFreePosition());
        }

        [Fact]
        public void SmallerSchemeClosesCellsOutsideIt()
        {
            var vm = Screen();
            Add(vm, 0, _db.Device[1]);
            Add(vm, 3, _db.Device[2]);
            vm.SelectedGridScheme = vm.GridSchemeCollection.First();
            Assert.Equal(0, vm.SurveillanceCellViewModelCollection.Single().SurveillanceCellModel.GridPosition);
        }

        [Fact]
        public void SaveAsRefusesEmptyAndDuplicateNamesAndRewriteReplaces()
        {
            var vm = Screen();
            var saved = 0;
            vm.OnGridSave += (s, e) => saved++;
            Add(vm, 0, _db.Device[1]);
            Assert.Throws<ArgumentNullException>(() => vm.SaveAsSurveillanceGridCommand.Execute(" "));
            vm.SaveAsSurveillanceGridCommand.Execute("Холл");
            Assert.Equal(1, saved);
            Assert.True(vm.IsRepositoryContainGrid(vm.CurrentSurveillanceGrid));

            Add(vm, 1, _db.Device[2]);
            var ex = Assert.Throws<ArgumentException>(() => vm.SaveAsSurveillanceGridCommand.Execute("холл"));
            Assert.IsNotType<ArgumentNullException>(ex);
            Assert.Single(vm.SavedSurveillanceGridCollection);
            Assert.Single(vm.SavedSurveillanceGridCollection[0].Cells);

            vm.CurrentSurveillanceGrid.Name = "Холл";
            vm.RewriteSurveillanceGridCommand.Execute(vm.CurrentSurveillanceGrid);
            Assert.Equal(2, vm.SavedSurveillanceGridCollection.Single().Cells.Count);
            Assert.Equal(1, saved);
        }

        [Fact]
        public void LayoutsAreKeptInTheDatabaseAndLoadedAgain()
        {
            var vm = Screen();
            Add(vm, 4, _db.Device[3]);
            vm.SurveillanceCellViewModelCollection[0].SelectStream(StreamTypes.FirstStream);
            vm.SurveillanceCellViewModelCollection[0].KeepAspectRatio = false;
            vm.SaveAsSurveillanceGridCommand.Execute("Двор");
            Add(vm, 0, _db.Device[1]);
            vm.WindowLeft = 10; vm.WindowTop = 20; vm.WindowWidth = 640; vm.WindowHeigth = 480;
            vm.RaiseSurvViewModelCloseEvent();

            var schemes = new GridSchemeRepository();
            var again = new SurveillanceViewModel(0, new SurveillanceGridManager(schemes, new SurveillanceGridRepository(_db.Perimeter, schemes)),
                new SurveillanceSystemGridRepository(_db.Perimeter, schemes), new DeviceTreeViewModel(_db.Perimeter), null);
            Assert.Equal(9, again.SelectedGridScheme.CellCount);
            Assert.Equal(new long[] { 0, 4 }, again.SurveillanceCellViewModelCollection.Select(c => c.SurveillanceCellModel.GridPosition).OrderBy(p => p));
            var cell = again.SurveillanceCellViewModelCollection.Single(c => c.SurveillanceCellModel.GridPosition == 4);
            Assert.Same(_db.Device[3], cell.SurveillanceCellModel.Channel);
            Assert.Equal(StreamTypes.FirstStream, cell.SelectedMediaSource.Stream.StreamType);
            Assert.False(cell.KeepAspectRatio);
            Assert.True(again.IsRepositoryContainGrid(again.CurrentSurveillanceGrid));
            Assert.Equal(new[] { 10.0, 20, 640, 480 }, new[] { again.WindowLeft, again.WindowTop, again.WindowWidth, again.WindowHeigth });

            // The saved layout keeps its one cell; choosing it drops the unsaved one.
            again.SelectedSavedSurveillanceGrid = again.SavedSurveillanceGridCollection.Single();
            Assert.Equal(4, again.SurveillanceCellViewModelCollection.Single().SurveillanceCellModel.GridPosition);
        }

        [Fact]
        public void RemovingALayoutNeedsConfirmation()
        {
            var vm = Screen();
            vm.SaveAsSurveillanceGridCommand.Execute("Склад");
            bool? answer = false;
            vm.ConfirmationRequest += (s, e) => e.AcceptAction = answer;
            vm.RemoveSurveillanceGridCommand.Execute(null);
            Assert.Single(vm.SavedSurveillanceGridCollection);
            answer = true;
            vm.RemoveSurveillanceGridCommand.Execute(null);
            Assert.Empty(vm.SavedSurveillanceGridCollection);
            Assert.False(vm.IsRepositoryContainGrid(vm.CurrentSurveillanceGrid));
            Assert.Empty(new SurveillanceGridRepository(_db.Perimeter, new GridSchemeRepository()).GetAll());
        }
    }
}
