// Stand-in for DevExpress.Xpf.Editors.ComboBoxEdit (not served): a drop-down list editor. The edit value
// is the chosen item's ValueMember (a CustomComboBoxItem gives its EditValue), the text its DisplayMember.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Editors
{
    public class ComboBoxEdit : BaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(ComboBoxEdit),
            new PropertyMetadata(null, (d, e) => ((ComboBoxEdit)d)._comboBox.ItemsSource = (IEnumerable)e.NewValue));

        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(
            "DisplayMember", typeof(string), typeof(ComboBoxEdit),
            new PropertyMetadata(null, (d, e) => ((ComboBoxEdit)d)._comboBox.DisplayMemberPath = (string)e.NewValue));

        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(
            "ValueMember", typeof(string), typeof(ComboBoxEdit), new PropertyMetadata(null));

        /// <summary>
        /// This is a plain WPF ComboBox that is not editable, so only listed items can be chosen.
        /// The DevExpress ComboBoxEdit also takes typed text by default.
        /// </summary>
        private readonly ComboBox _comboBox = new ComboBox();
        private bool _selecting;

        public ComboBoxEdit()
        {
            _comboBox.SelectionChanged += (s, e) =>
            {
                if (_selecting) return;
                var value = ValueOf(_comboBox.SelectedItem);
                if (!ValidateValue(value)) return;
                _selecting = true;
                try
                {
                    SetCurrentValue(EditValueProperty, value);
                }
                finally
                {
                    _selecting = false;
                }
            };
            Child = _comboBox;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMember
        {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }

        public string ValueMember
        {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }

        public object SelectedItem
        {
            get { return _comboBox.SelectedItem; }
            set { _comboBox.SelectedItem = value; }
        }

        /// <summary>Значение, которое даёт элемент списка.</summary>
        public object ValueOf(object item)
        {
            var customItem = item as CustomComboBoxItem;
            if (customItem != null) return customItem.EditValue;
            if (item == null || string.IsNullOrEmpty(ValueMember)) return item;
            return DevExpress.Data.FieldPath.GetValue(item, ValueMember);
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!_selecting)
            {
                _selecting = true;
                try
                {
                    _comboBox.SelectedItem = null;
                    foreach (var item in _comboBox.Items)
                    {
                        if (Equals(ValueOf(item), newValue))
                        {
                            _comboBox.SelectedItem = item;
                            break;
                        }
                    }
                }
                finally
                {
                    _selecting = false;
                }
            }
            base.OnEditValueChanged(oldValue, newValue);
        }

        protected override void OnIsReadOnlyChanged(bool isReadOnly)
        {
            // Read-only blocks only mouse input here, and the inner combo box can still take focus
            // and change its selection from the keyboard. DevExpress read-only editors take no
            // edits at all.
            _comboBox.IsHitTestVisible = !isReadOnly;
        }
    }
}
