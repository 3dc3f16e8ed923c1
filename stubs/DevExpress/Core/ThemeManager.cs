// Stand-in for DevExpress.Xpf.Core.ThemeManager (not served): the application theme name. The stand-in
// controls have one look, so the name is only kept.
namespace DevExpress.Xpf.Core
{
    public static class ThemeManager
    {
        public static string ApplicationThemeName { get; set; }
    }
}
