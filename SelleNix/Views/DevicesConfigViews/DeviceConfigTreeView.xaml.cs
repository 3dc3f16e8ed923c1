/*
 * WPF user control code-behind whose only logic is loading its markup-defined content.
 */
namespace SelleNix.Views.DevicesConfigViews {
    
    
    /// <summary>
    /// DeviceConfigTree
    /// </summary>
    public partial class DeviceConfigTreeView : System.Windows.Controls.UserControl {
        
        public DeviceConfigTreeView() {
            // Named elements from the markup stay null until this call builds them.
            InitializeComponent();
        }
    }
}
