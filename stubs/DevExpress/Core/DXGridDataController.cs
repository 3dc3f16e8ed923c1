// Stand-in for DevExpress.Xpf.Core.DXGridDataController (not served): the switch of the grid's check for
// data changed from other threads. The stand-in grids make no such check, so the switch is only kept.
namespace DevExpress.Xpf.Core
{
    public static class DXGridDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}
