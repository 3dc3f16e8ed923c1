// Stand-in for DevExpress.Xpf.Editors.TextEdit (not served): a text box whose text is the edit value;
// each typed text is validated (Validate) before it becomes the edit value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public class TextEdit : BaseEdit
    {
        private bool _settingText;

        public TextEdit()
        {
            EditBox = new TextBox();
            EditBox.TextChanged += EditBox_TextChanged;
            EditBox.LostKeyboardFocus += (s, e) => { if (!HasValidationError) ShowText(EditValue); };
            Child = EditBox;
        }

        /// <summary>Поле ввода редактора.</summary>
        protected TextBox EditBox { get; private set; }

        /// <summary>Правка значения идёт от набранного текста (текст не переписывается).</summary>
        protected bool IsSettingFromText { get; private set; }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!IsSettingFromText) ShowText(newValue);
            base.OnEditValueChanged(oldValue, newValue);
        }

        protected override void OnIsReadOnlyChanged(bool isReadOnly)
        {
            EditBox.IsReadOnly = isReadOnly;
        }

        protected override void OnValidationErrorChanged()
        {
            if (HasValidationError) EditBox.BorderBrush = Brushes.Red;
            else EditBox.ClearValue(Control.BorderBrushProperty);
        }

        /// <summary>Текст, которым показывается значение.</summary>
        protected virtual string FormatText(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        /// <summary>Значение из набранного текста; false, если текст не задаёт значения.</summary>
        protected virtual bool TryParseText(string text, out object value)
        {
            value = text;
            return true;
        }

        /// <summary>Shows the value as text (the text box's change is not taken as input).</summary>
        protected void ShowText(object value)
        {
            _settingText = true;
            try
            {
                EditBox.Text = FormatText(value);
            }
            finally
            {
                _settingText = false;
            }
        }

        private void EditBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_settingText) return;

            object value;
            if (!TryParseText(EditBox.Text, out value))
            {
                SetValidationError("Неверное значение");
                return;
            }
            if (!ValidateValue(value)) return;

            IsSettingFromText = true;
            try
            {
                SetCurrentValue(EditValueProperty, value);
            }
            finally
            {
                IsSettingFromText = false;
            }
        }
    }
}
