/*
 * Code-behind that only builds its XAML-defined content through InitializeComponent and has no
 * logic of its own.
 */
using System.Windows.Controls;

namespace SelleNix.Views.ArchiveSettingsViews
{
    /// <summary>
    /// Interaction logic for SnapshotArchiveView.xaml
    /// </summary>
    public partial class SnapshotArchiveView : UserControl
    {
        public SnapshotArchiveView()
        {
            InitializeComponent();
        }
    }
}
