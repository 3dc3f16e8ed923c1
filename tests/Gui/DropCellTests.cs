using GUI.UiCore.VideoPanel;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// The cells that recordings dropped on the video panel (no cell named) go to.
    /// </summary>
    public class DropCellTests
    {
        [Fact]
        public void FreeCellsComeFirstThenTheRestWrapsOverAllCells()
        {
            Assert.Equal(new[] { 0, 1 }, DropCellQueue.GetCells(new[] { false, false, false, false }, 2));
            Assert.Equal(new[] { 0, 2, 0, 1, 2 }, DropCellQueue.GetCells(new[] { false, true, false, true }, 5));
            Assert.Equal(new[] { 3 }, DropCellQueue.GetCells(new[] { true, true, true, false }, 1));
            Assert.Equal(new[] { 0, 1 }, DropCellQueue.GetCells(new[] { true, true, true, true }, 2));
        }
    }
}
