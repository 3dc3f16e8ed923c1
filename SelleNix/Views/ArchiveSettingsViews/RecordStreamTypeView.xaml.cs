using System.Windows.Controls;

namespace SelleNix.Views.ArchiveSettingsViews
{
    /// <summary>
    /// Interaction logic for RecordStreamTypeView.xaml
    /// </summary>
    public partial class RecordStreamTypeView
    {
        public RecordStreamTypeView()
        {
            // Builds the device tree list declared in XAML; this class sets no data.
            InitializeComponent();
        }
    }
}
