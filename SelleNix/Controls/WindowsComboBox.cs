/*
 * Clears the selection by setting SelectedIndex to -1 each time focus leaves the combo box, so no
 * item stays selected.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelleNix.Controls
{
    public class WindowsComboBox : ComboBox
    {
        public WindowsComboBox()
        {
            LostFocus += WindowsComboBox_LostFocus;
        }

        private void WindowsComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SelectedIndex = -1;
        }
    }
}
