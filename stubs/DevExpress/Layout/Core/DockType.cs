// Stand-in for DevExpress.Xpf.Layout.Core.DockType (not served): the side an item is docked to.
namespace DevExpress.Xpf.Layout.Core
{
    public enum DockType
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Fill
    }
}
