/*
 * Immutable grid layout of rows by columns; its name also serves as its text.
 */
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository
{
    public class GridScheme : IGridScheme
    {
        public GridScheme(long id, string name, int rows, int columns)
        {
            Id = id;
            Name = name;
            Rows = rows;
            Columns = columns;
        }

        public long Id { get; private set; }
        public string Name { get; private set; }
        public int Rows { get; private set; }
        public int Columns { get; private set; }

        public int CellCount
        {
            // Computed, not stored: a 3 by 4 scheme has 12 cells.
            get { return Rows * Columns; }
        }

        public override string ToString()
        {
            // Returns Name, so default string formatting shows the scheme's name.
            return Name;
        }
    }
}
