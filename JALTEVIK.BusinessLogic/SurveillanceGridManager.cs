/*
 * Manages saved surveillance layouts and screen numbers. Grid schemes and saved layouts are read
 * from their repositories on first access and then cached. SaveAs, Save, Rewrite and Remove keep
 * the observable collection of saved layouts in step with the repository. Saving stores a copy, so
 * the caller's layout stays a separate object that only receives the stored Id and name. Screen
 * numbers come from a locked set, and each open screen holds the lowest free number until it is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic
{
    public class SurveillanceGridManager : ISurveillanceGridManager
    {
        private readonly IRepository<IGridScheme> _gridSchemeRepository;
        private readonly IRepository<ISurveillanceGrid> _surveillanceGridRepository;
        private readonly HashSet<int> _openScreens = new HashSet<int>();
        private IList<IGridScheme> _gridSchemes;
        private ObservableCollection<ISurveillanceGrid> _savedGrids;

        public SurveillanceGridManager(IRepository<IGridScheme> gridSchemeRepository, IRepository<ISurveillanceGrid> surveillanceGridRepository)
        {
            _gridSchemeRepository = gridSchemeRepository;
            _surveillanceGridRepository = surveillanceGridRepository;
        }

        public IList<IGridScheme> GridSchemes
        {
            // Loaded once and sorted so that schemes with fewer cells come first. The cached list
            // is never reloaded afterwards.
            get { return _gridSchemes ?? (_gridSchemes = _gridSchemeRepository.GetAll().OrderBy(s => s.CellCount).ToList()); }
        }

        public ObservableCollection<ISurveillanceGrid> SavedGrids
        {
            get { return _savedGrids ?? (_savedGrids = new ObservableCollection<ISurveillanceGrid>(_surveillanceGridRepository.GetAll())); }
        }

        public bool Contains(ISurveillanceGrid grid)
        {
            // An Id of 0 counts as never saved, so such a grid is never reported as contained.
            return grid != null && grid.Id != 0 && SavedGrids.Any(g => g.Id == grid.Id);
        }

        public ISurveillanceGrid SaveAs(ISurveillanceGrid grid, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException("name");
            // The name is trimmed before the duplicate check, which ignores case under the current
            // culture. For example, " Hall " collides with an existing "hall".
            name = name.Trim();
            if (FindByName(name) != null)
                throw new ArgumentException(string.Format("Раскладка с именем {0} уже существует", name), "name");
            var saved = Copy(grid);
            saved.Name = name;
            _surveillanceGridRepository.Add(saved);
            SavedGrids.Add(saved);
            // The caller's grid takes whatever Id the stored copy holds after the repository add.
            grid.Id = saved.Id;
            grid.Name = name;
            return saved;
        }

        public void Save(ISurveillanceGrid grid)
        {
            // First throws if no saved layout has this Id, so the grid must have been saved
            // before.
            var saved = SavedGrids.First(g => g.Id == grid.Id);
            CopyContent(grid, saved);
            _surveillanceGridRepository.Update(saved);
        }

        public void Rewrite(ISurveillanceGrid grid)
        {
            // Matching goes by name, not by Id: the grid overwrites whichever layout shares its
            // name. With no match it is saved as new, which throws if the name is blank.
            var saved = FindByName(grid.Name);
            if (saved == null)
            {
                SaveAs(grid, grid.Name);
                return;
            }
            CopyContent(grid, saved);
            _surveillanceGridRepository.Update(saved);
            grid.Id = saved.Id;
            grid.Name = saved.Name;
        }

        public void Remove(ISurveillanceGrid grid)
        {
            // Grids that are unknown or were never saved are ignored without error.
            var saved = SavedGrids.FirstOrDefault(g => g.Id == grid.Id);
            if (saved == null)
                return;
            _surveillanceGridRepository.Remove(saved);
            SavedGrids.Remove(saved);
        }

        public ISurveillanceGrid Copy(ISurveillanceGrid grid)
        {
            // The copy keeps the Id and name, and its cells are new objects, but the scheme and
            // channels are shared references.
            var copy = new SurveillanceGrid { Id = grid.Id, Name = grid.Name };
            CopyContent(grid, copy);
            return copy;
        }

        public int OpenScreen()
        {
            lock (_openScreens)
            {
                var number = 0;
                // The lowest free number wins. With 0, 1 and 3 open, the next screen gets 2.
                while (_openScreens.Contains(number))
                    number++;
                _openScreens.Add(number);
                return number;
            }
        }

        public void CloseScreen(int screenNumber)
        {
            lock (_openScreens)
                _openScreens.Remove(screenNumber);
        }

        private ISurveillanceGrid FindByName(string name)
        {
            // Only the searched name is trimmed; stored names are compared as they are.
            return SavedGrids.FirstOrDefault(g => string.Equals(g.Name, name == null ? null : name.Trim(), StringComparison.CurrentCultureIgnoreCase));
        }

        private static void CopyContent(ISurveillanceGrid source, ISurveillanceGrid target)
        {
            target.GridScheme = source.GridScheme;
            // The target's cells are cleared first, so the target mirrors the source instead of
            // having the source's cells appended.
            target.Cells.Clear();
            foreach (var cell in source.Cells)
                target.Cells.Add(new SurveillanceCell((int)cell.GridPosition, cell.Channel)
                {
                    StreamType = cell.StreamType,
                    KeepAspectRatio = cell.KeepAspectRatio
                });
        }
    }
}
