/*
 * Manages one surveillance screen: its layout (a grid scheme plus cells), the cell view models
 * shown in it, the choice among saved layouts, and the window position. Reading from the
 * repositories is deferred to EnsureLoaded, which every layout and window property calls. Every
 * change to the cells, the scheme, or a cell's stream or aspect ratio ends in SaveScreenGrid. That
 * method first rebuilds the grid's cell list from the view models and then stores the grid under
 * the screen number. Named layouts go through the grid manager in Save, SaveAs, Rewrite and
 * RemoveCurrentGrid, and closing the screen releases its number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.ViewModels.Surveillance
{
    /// <summary>
    /// Экран наблюдения. Текущая раскладка экрана с номером 0 и больше сохраняется при каждом
    /// изменении и открывается снова со следующим экраном того же номера; экран с отрицательным
    /// номером (тревожное окно) ничего не хранит.
    /// </summary>
    public class SurveillanceViewModel : ObservableObject, ISurveillanceViewModel
    {
        /// <summary>
        /// Fixed for the life of the view model and handed back through CloseScreen when the screen
        /// closes.
        /// </summary>
        private readonly int _screenNumber;
        private readonly ISurveillanceGridManager _gridManager;
        private readonly ISurveillanceSystemGridRepository _systemGridRepository;
        private readonly IRepositoryManager _repositoryManager;
        private readonly IArchiveManager _archiveManager;
        /// <summary>
        /// The live cell view models. SyncCurrentGrid rebuilds the grid's Cells list from this
        /// collection, so between saves it is what counts.
        /// </summary>
        private readonly ObservableCollection<ISurveillanceCellViewModel> _cells;
        /// <summary>
        /// Null until EnsureLoaded has run; EnsureLoaded uses that null check to run only once.
        /// </summary>
        private ISurveillanceGrid _currentGrid;
        private ISurveillanceCellViewModel _selectedCell;
        private ISurveillanceGrid _selectedSavedGrid;
        /// <summary>
        /// NaN means the position is unknown. The values stay NaN when no position is stored.
        /// </summary>
        private double _windowLeft, _windowTop, _windowHeigth, _windowWidth;

        public event EventHandler<ConformationRequestEventArgs> ConfirmationRequest;
        public event EventHandler CellCollapseRequested;
        public event EventHandler OnGridSave;
        public event EventHandler SurvViewModelClose;

        /// <summary>
        /// Экран со следующим свободным номером (главное окно открывается первым и получает 0)
        /// </summary>
        public SurveillanceViewModel(ISurveillanceGridManager gridManager, ISurveillanceSystemGridRepository systemGridRepository,
            IDeviceTreeViewModel deviceTreeViewModel, IRepositoryManager repositoryManager, IArchiveManager archiveManager)
            : this(gridManager.OpenScreen(), gridManager, systemGridRepository, deviceTreeViewModel, repositoryManager, archiveManager)
        {
        }

        /// <summary>
        /// Only stores dependencies and creates commands; no repository is read until a property is
        /// first used.
        /// </summary>
        internal SurveillanceViewModel(int screenNumber, ISurveillanceGridManager gridManager,
            ISurveillanceSystemGridRepository systemGridRepository, IDeviceTreeViewModel deviceTreeViewModel,
            IRepositoryManager repositoryManager, IArchiveManager archiveManager)
        {
            _archiveManager = archiveManager;
            _screenNumber = screenNumber;
            _gridManager = gridManager;
            _systemGridRepository = systemGridRepository;
            _repositoryManager = repositoryManager;
            DeviceTreeViewModel = deviceTreeViewModel;
            _cells = new ObservableCollection<ISurveillanceCellViewModel>();

            SaveSurveillanceGridCommand = new DirectCommand<ISurveillanceGrid>(Save);
            SaveAsSurveillanceGridCommand = new DirectCommand<string>(SaveAs);
            RewriteSurveillanceGridCommand = new DirectCommand<ISurveillanceGrid>(Rewrite);
            RemoveSurveillanceGridCommand = new DirectCommand<object>(p => RemoveCurrentGrid());
            StopPlaybackCommand = new DirectCommand<object>(p => StopPlayback());
            StopRecordAllCellsCommand = new DirectCommand<object>(p => StopRecordAllCells());
        }

        /// <summary>
        /// Раскладка, положение окна и дерево устройств читаются при первом обращении к ним
        /// (модель создаётся контейнером до входа пользователя и загрузки периметра).
        /// </summary>
        private void EnsureLoaded()
        {
            if (_currentGrid != null)
                return;
            // All four start as NaN, so a negative screen, or one with no stored position, keeps
            // them unknown.
            _windowLeft = _windowTop = _windowHeigth = _windowWidth = double.NaN;
            ISurveillanceGrid grid = null;
            if (_screenNumber >= 0)
            {
                grid = _systemGridRepository.GetGrid(_screenNumber);
                var position = _systemGridRepository.GetWindowPosition(_screenNumber);
                if (position != null)
                {
                    _windowLeft = position.Left;
                    _windowTop = position.Top;
                    _windowWidth = position.Width;
                    _windowHeigth = position.Height;
                }
                // The device tree is loaded only for screens with a non-negative number.
                DeviceTreeViewModel.Load();
            }
            // Новая раскладка - 2x2, если такая схема есть.
            _currentGrid = grid ?? new SurveillanceGrid
            {
                Name = string.Empty,
                GridScheme = _gridManager.GridSchemes.Skip(1).FirstOrDefault() ?? _gridManager.GridSchemes.First()
            };
            // Cells at positions the scheme cannot hold get no view model. For example, with a
            // 4-cell scheme a stored cell at position 5 is skipped. Such cells stay in the grid's
            // Cells list only until the next SyncCurrentGrid replaces it.
            foreach (var cell in _currentGrid.Cells.Where(c => c.GridPosition < _currentGrid.GridScheme.CellCount))
                AddCellViewModel(cell);
            // Null when no saved grid has the same Id as the loaded layout.
            _selectedSavedGrid = _gridManager.SavedGrids.FirstOrDefault(g => g.Id == _currentGrid.Id);
        }

        public IDeviceTreeViewModel DeviceTreeViewModel { get; private set; }

        public ObservableCollection<ISurveillanceCellViewModel> SurveillanceCellViewModelCollection
        {
            get
            {
                EnsureLoaded();
                return _cells;
            }
        }

        public ISurveillanceCellViewModel SelectedSurveillanceCellViewModel
        {
            get { return _selectedCell; }
            set { Set(ref _selectedCell, value); }
        }

        public ISurveillanceGrid CurrentSurveillanceGrid
        {
            get
            {
                EnsureLoaded();
                return _currentGrid;
            }
        }

        public IEnumerable<IGridScheme> GridSchemeCollection
        {
            get { return _gridManager.GridSchemes; }
        }

        public IGridScheme SelectedGridScheme
        {
            get { return CurrentSurveillanceGrid.GridScheme; }
            set
            {
                // Null and the same scheme (compared by Id) are ignored. Cells that would fall
                // outside the new scheme are removed first, with playback and recording stopped;
                // going from 9 cells to 4, for example, removes positions 4 to 8.
                if (value == null || value.Id == CurrentSurveillanceGrid.GridScheme.Id)
                    return;
                foreach (var cell in SurveillanceCellViewModelCollection.Where(c => c.SurveillanceCellModel.GridPosition >= value.CellCount).ToList())
                    RemoveCell(cell, true);
                CurrentSurveillanceGrid.GridScheme = value;
                // The view is asked to collapse cells and told about the new scheme before the
                // layout is stored.
                RaiseCellCollapseRequested();
                RaisePropertyChanged("SelectedGridScheme");
                RaisePropertyChanged("CurrentSurveillanceGrid");
                SaveScreenGrid();
            }
        }

        public ObservableCollection<ISurveillanceGrid> SavedSurveillanceGridCollection
        {
            get { return _gridManager.SavedGrids; }
        }

        public ISurveillanceGrid SelectedSavedSurveillanceGrid
        {
            get { return _selectedSavedGrid; }
            set
            {
                // Set returns false for an unchanged value, so reselecting the same item does
                // nothing. Clearing the selection updates the field but leaves the cells alone.
                if (!Set(ref _selectedSavedGrid, value) || value == null)
                    return;
                foreach (var cell in SurveillanceCellViewModelCollection.ToList())
                    RemoveCell(cell, true);
                // The shown layout is replaced by what the manager's Copy returns, and cells are
                // rebuilt from it.
                _currentGrid = _gridManager.Copy(value);
                foreach (var cell in CurrentSurveillanceGrid.Cells)
                    AddCellViewModel(cell);
                RaiseCellCollapseRequested();
                RaisePropertyChanged("SelectedGridScheme");
                RaisePropertyChanged("CurrentSurveillanceGrid");
                SaveScreenGrid();
            }
        }

        public ICommand SaveSurveillanceGridCommand { get; private set; }
        public ICommand SaveAsSurveillanceGridCommand { get; private set; }
        public ICommand RewriteSurveillanceGridCommand { get; private set; }
        public ICommand RemoveSurveillanceGridCommand { get; private set; }
        public ICommand StopPlaybackCommand { get; private set; }
        public ICommand StopRecordAllCellsCommand { get; private set; }

        public double WindowLeft
        {
            get { EnsureLoaded(); return _windowLeft; }
            // These setters only keep the value; it is written to the repository only when the
            // screen closes.
            set { EnsureLoaded(); _windowLeft = value; }
        }

        public double WindowTop
        {
            get { EnsureLoaded(); return _windowTop; }
            set { EnsureLoaded(); _windowTop = value; }
        }

        public double WindowHeigth
        {
            get { EnsureLoaded(); return _windowHeigth; }
            set { EnsureLoaded(); _windowHeigth = value; }
        }

        public double WindowWidth
        {
            get { EnsureLoaded(); return _windowWidth; }
            set { EnsureLoaded(); _windowWidth = value; }
        }

        public bool IsRepositoryContainGrid(ISurveillanceGrid grid)
        {
            return _gridManager.Contains(grid);
        }

        public int GetFirstFreePosition()
        {
            // Starting from -1 makes the search begin at position 0.
            return GetNextFreePosition(-1);
        }

        public int GetNextFreePosition(int position)
        {
            // The result is the first unused position after the given one and is not checked
            // against the scheme size. Example: with positions {0, 1, 3} in use, both -1 and 0
            // give 2.
            var used = new HashSet<long>(SurveillanceCellViewModelCollection.Select(c => c.SurveillanceCellModel.GridPosition));
            var next = position + 1;
            while (used.Contains(next))
                next++;
            return next;
        }

        /// <summary>
        /// Nothing happens while the position fits the current scheme. Otherwise, if changing is
        /// allowed, the first scheme in GridSchemes order with more cells than the position is
        /// chosen; if not, OverflowException is thrown. Example: position 4 in a 4-cell scheme
        /// needs a scheme of at least 5 cells.
        /// </summary>
        public void CheckChangeNextSheme(bool changeScheme, int position)
        {
            if (position < SelectedGridScheme.CellCount)
                return;
            var scheme = changeScheme ? _gridManager.GridSchemes.FirstOrDefault(s => s.CellCount > position) : null;
            if (scheme == null)
                throw new OverflowException("Нет свободных ячеек в сетке");
            SelectedGridScheme = scheme;
        }

        public void AddSurveillanceCell(ISurveillanceCell cell)
        {
            AddSurveillanceCell(cell, null);
        }

        public void AddSurveillanceCell(ISurveillanceCellViewModel cellViewModel)
        {
            AddSurveillanceCell(cellViewModel.SurveillanceCellModel, cellViewModel);
        }

        private void AddSurveillanceCell(ISurveillanceCell cell, ISurveillanceCellViewModel cellViewModel)
        {
            // The position must fit the current scheme; CheckChangeNextSheme can be called first
            // to widen it.
            if (cell.GridPosition < 0 || cell.GridPosition >= SelectedGridScheme.CellCount)
                throw new OverflowException("Позиция вне сетки");
            // A cell already at that position is replaced, and its playback and recording are
            // stopped.
            var occupant = SurveillanceCellViewModelCollection.FirstOrDefault(c => c.SurveillanceCellModel.GridPosition == cell.GridPosition);
            if (occupant != null)
                RemoveCell(occupant, true);
            // A given view model is added as it is rather than being replaced by a new one.
            AddCellViewModel(cell, cellViewModel);
            RaiseCellCollapseRequested();
            SaveScreenGrid();
        }

        public void CloseCell(ISurveillanceCellViewModel cell, bool stopPlayback = true)
        {
            // The layout is stored only if the cell really was in the collection. With
            // stopPlayback false the cell is removed without being stopped.
            if (cell != null && RemoveCell(cell, stopPlayback))
                SaveScreenGrid();
        }

        public void RaiseSurvViewModelCloseEvent()
        {
            SaveScreenGrid();
            // The sum of the four values is NaN if any of them is NaN, so the position is written
            // only when all four are known. These getters also trigger EnsureLoaded.
            if (_screenNumber >= 0 && !double.IsNaN(WindowLeft + WindowTop + WindowWidth + WindowHeigth))
                _systemGridRepository.SaveWindowPosition(_screenNumber,
                    new SurveillanceWindowPosition { Left = WindowLeft, Top = WindowTop, Width = WindowWidth, Height = WindowHeigth });
            // The screen number is released after the layout and position are written, and then
            // SurvViewModelClose is raised.
            _gridManager.CloseScreen(_screenNumber);
            var handler = SurvViewModelClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The live cells are synced into the current grid before the manager stores the given
        /// grid. The list selection then points at the saved entry that has the current Id.
        /// </summary>
        private void Save(ISurveillanceGrid grid)
        {
            SyncCurrentGrid();
            _gridManager.Save(grid);
            SaveScreenGrid();
            SelectSavedGrid();
        }

        private void SaveAs(string name)
        {
            SyncCurrentGrid();
            // Of the save commands, only SaveAs raises OnGridSave.
            _gridManager.SaveAs(CurrentSurveillanceGrid, name);
            SaveScreenGrid();
            SelectSavedGrid();
            RaisePropertyChanged("CurrentSurveillanceGrid");
            var handler = OnGridSave;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void Rewrite(ISurveillanceGrid grid)
        {
            SyncCurrentGrid();
            _gridManager.Rewrite(grid);
            SaveScreenGrid();
            SelectSavedGrid();
            RaisePropertyChanged("CurrentSurveillanceGrid");
        }

        private void RemoveCurrentGrid()
        {
            // Only a layout the manager contains can be removed.
            if (!IsRepositoryContainGrid(CurrentSurveillanceGrid))
                return;
            var request = new ConformationRequestEventArgs
            {
                Message = string.Format("Удалить раскладку {0}?", CurrentSurveillanceGrid.Name),
                Title = "Удаление раскладки",
                ConfirmBtnText = "Удалить",
                CancelBtnText = "Отмена"
            };
            var handler = ConfirmationRequest;
            if (handler != null)
                handler(this, request);
            // Deletion goes ahead only if a ConfirmationRequest handler set AcceptAction to true.
            // With no subscriber, or a null or false answer, nothing is removed.
            if (request.AcceptAction != true)
                return;
            _gridManager.Remove(CurrentSurveillanceGrid);
            // The layout stays on screen but with its Id reset to 0, so it is no longer tied to
            // the removed entry.
            CurrentSurveillanceGrid.Id = 0;
            SaveScreenGrid();
            SelectSavedGrid();
            RaisePropertyChanged("CurrentSurveillanceGrid");
        }

        /// <summary>
        /// Выбранной в списке становится сохранённая раскладка текущей, без её перечитывания
        /// </summary>
        private void SelectSavedGrid()
        {
            // The field is set directly, which skips the property setter that would rebuild every
            // cell from a copy.
            _selectedSavedGrid = _gridManager.SavedGrids.FirstOrDefault(g => g.Id == CurrentSurveillanceGrid.Id);
            RaisePropertyChanged("SelectedSavedSurveillanceGrid");
        }

        private void StopPlayback()
        {
            foreach (var cell in SurveillanceCellViewModelCollection)
                cell.Stop();
        }

        private void StopRecordAllCells()
        {
            foreach (var cell in SurveillanceCellViewModelCollection)
                cell.StopRecord();
        }

        private void AddCellViewModel(ISurveillanceCell cell, ISurveillanceCellViewModel cellViewModel = null)
        {
            // Subscribing makes a cell's stream or aspect-ratio change store the layout.
            cellViewModel = cellViewModel ?? new SurveillanceCellViewModel(cell, _repositoryManager, _archiveManager);
            cellViewModel.PropertyChanged += CellViewModelOnPropertyChanged;
            _cells.Add(cellViewModel);
        }

        private bool RemoveCell(ISurveillanceCellViewModel cell, bool stopPlayback)
        {
            if (SelectedSurveillanceCellViewModel == cell)
                SelectedSurveillanceCellViewModel = null;
            // Remove returns false for a cell that is not in the collection, but stopping still
            // runs when requested.
            var removed = SurveillanceCellViewModelCollection.Remove(cell);
            if (removed)
                cell.PropertyChanged -= CellViewModelOnPropertyChanged;
            if (stopPlayback)
            {
                cell.Stop();
                cell.StopRecord();
            }
            return removed;
        }

        private void CellViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Выбор потока и пропорций ячейки входит в раскладку.
            if (e.PropertyName == "SelectedMediaSource" || e.PropertyName == "KeepAspectRatio")
                SaveScreenGrid();
        }

        private void RaiseCellCollapseRequested()
        {
            var handler = CellCollapseRequested;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void SyncCurrentGrid()
        {
            // Cells is rebuilt in position order from the view models, so cells that are not shown
            // are dropped from the grid.
            CurrentSurveillanceGrid.Cells.Clear();
            foreach (var cell in SurveillanceCellViewModelCollection.OrderBy(c => c.SurveillanceCellModel.GridPosition))
                CurrentSurveillanceGrid.Cells.Add(cell.SurveillanceCellModel);
        }

        private void SaveScreenGrid()
        {
            SyncCurrentGrid();
            // Screens with a negative number are synced but never stored.
            if (_screenNumber >= 0)
                _systemGridRepository.SaveGrid(_screenNumber, CurrentSurveillanceGrid);
        }
    }
}
