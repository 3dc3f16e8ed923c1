/*
 * Code-behind for the device configuration view: it opens hyperlink targets with Process.Start and
 * lets text boxes and a DevExpress SpinEdit revert an edit. On focus, a handler saves the current
 * text or value into _oldText or _oldValue. Pressing Escape restores that saved copy and moves
 * focus to the nearest focusable ancestor. When a box loses focus, it keeps its new text unless
 * the DataContext's IDataErrorInfo reports an error for the bound path. One pair of fields serves
 * every attached control, so the baseline belongs to whichever control last got focus.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using JALTEVIK.ViewModels.DeviceConfig;

namespace SelleNix.Views.DevicesConfigViews
{
    /// <summary>
    /// Interaction logic for DeviceConfigView.xaml
    /// </summary>
    public partial class DeviceConfigView
    {
        #region - Fields -

        /// <summary>
        /// Baseline text, set on GotFocus and on a valid LostFocus, and restored by Escape or by a
        /// failed validation.
        /// </summary>
        private string _oldText;
        /// <summary>
        /// SpinEdit value captured on GotFocus and written back on Escape.
        /// </summary>
        private decimal _oldValue;

        #endregion

        public DeviceConfigView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marks the navigation as dealt with here, after the URI has been handed to
            // Process.Start.
            e.Handled = true;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;

            if (null != textBox && e.Key == Key.Escape)
            {
                textBox.Text = _oldText;
                // Moving focus away ends the edit, so TextBox_OnLostFocus then runs on the
                // restored text.
                ClearFrameworkElementFocus(textBox);
            }
        }

        private void TextBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var iDataErrorInfo = DataContext as IDataErrorInfo;
            var textBox = sender as TextBox;

            if (null != textBox)
            {
                // An error on the property this box edits reverts the box.
                // Otherwise its current text becomes the new baseline.
                var binding = textBox.GetBindingExpression(TextBox.TextProperty);
                // The IDataErrorInfo indexer takes the binding's property path, and a non-null
                // result counts as an error. For example, if the path is "Name" and the indexer
                // returns a message, the box gets _oldText back.
                if((null != iDataErrorInfo) && (null != binding) && (null != iDataErrorInfo[binding.ParentBinding.Path.Path]))
                {
                    textBox.Text = _oldText;
                }
                else
                {
                    _oldText = textBox.Text;
                }
            }
        }

        private void PortSpinEdit_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var spinEdit = sender as DevExpress.Xpf.Editors.SpinEdit;

            if (null != spinEdit)
                _oldValue = spinEdit.Value;
        }

        private void PortSpinEdit_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var spinEdit = sender as DevExpress.Xpf.Editors.SpinEdit;

            if(null != spinEdit && e.Key == Key.Escape)
            {
                spinEdit.Value = _oldValue;
                ClearFrameworkElementFocus(spinEdit);
            }
        }

        /// <summary>
        /// Climbs Parent links to the first Focusable ancestor and makes it the focused element of
        /// this control's focus scope. If no ancestor qualifies, null is set.
        /// </summary>
        private static void ClearFrameworkElementFocus(FrameworkElement frameworkElement)
        {
            var focusable = (FrameworkElement)frameworkElement.Parent;
            while (focusable != null && null != focusable && !focusable.Focusable)
            {
                focusable = (FrameworkElement)focusable.Parent;
            }
            var currentScope = FocusManager.GetFocusScope(frameworkElement);
            FocusManager.SetFocusedElement(currentScope, focusable);
        }

        private void TextBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;

            if (null != textBox)
                _oldText = textBox.Text;
        }

        private void ChannelTextBlock_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;

            if(null != textBox)
            {
                // Each channel box is bound to a ChannelInfo, which resets its own name when
                // validation failed.
                var channelInfo = textBox.DataContext as ChannelInfo;
                if (null != channelInfo)
                    channelInfo.ResetNameIfValidateError();
            }
        }
    }
}
