/*
 * Builds a WPF grid with one text label per row for a time scale. Callers append rows with AddRow,
 * reset the grid with Clear, and read it back through Grid and RowsCount.
 */
using System.Windows;
using System.Windows.Controls;
using GUI.Client;
using Grid = System.Windows.Controls.Grid;
using TextBlock = System.Windows.Controls.TextBlock;

namespace GUI.TimeControl.TimeScaleBuilder
{
    public class TimeScaleProduct
    {
        private Grid grid = new Grid();

        public Grid Grid
        {
            get { return grid; }
        }


        public int RowsCount
        {
            get { return grid.RowDefinitions.Count; }
        }

        public void Clear()
        {
            Grid.RowDefinitions.Clear();
            Grid.Children.Clear();
        }
        public void AddRow(string value, int positionRow, bool lastRow = false)
        {
            grid.ShowGridLines = true;
            RowDefinition row = new RowDefinition(); 
            grid.RowDefinitions.Add(row);

            TextBlock text = new TextBlock(); 
            text.Text = value;

            // Row 0 is checked first, so it stays top-aligned even when flagged lastRow. The edge
            // labels sit at the grid's top and bottom, and the inner labels are centred.
            if (positionRow == 0)
            {
                text.VerticalAlignment = VerticalAlignment.Top;
            }
            else if (lastRow)
            {
                text.VerticalAlignment = VerticalAlignment.Bottom;
            }
            else
            {
                text.VerticalAlignment = VerticalAlignment.Center;
            }
            grid.Children.Add(text);
            // The row definition is always appended, but the text goes to positionRow, so each
            // label lands in its own new row only when positionRow equals RowsCount before the
            // call.
            Grid.SetRow(text, positionRow);
        }
    }
}
