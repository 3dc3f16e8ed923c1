using System.Windows.Controls;
using System.Windows.Input;

namespace SelleNix.Controls
{
    /// <summary>
    /// Поле ввода, которое может вернуть текст, бывший в нём до начала правки
    /// </summary>
    public class ValidationTextEdit : TextBox
    {
        private string _oldValue;

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            _oldValue = Text;
        }

        /// <summary>
        /// Вернуть текст, бывший при получении фокуса
        /// </summary>
        public void ReturnOldValue()
        {
            if (_oldValue != null)
                Text = _oldValue;
        }
    }
}
