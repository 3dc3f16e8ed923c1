// Stand-in for DevExpress.Xpf.Editors.BaseEdit (not served): the editor base with the edit value (two-way
// by default), read-only state, the change event and the validation event.
using System.Windows;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Editors
{
    public abstract class BaseEdit : SingleChildControl
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly", typeof(bool), typeof(BaseEdit),
            new PropertyMetadata(false, (d, e) => ((BaseEdit)d).OnIsReadOnlyChanged((bool)e.NewValue)));

        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent(
            "EditValueChanged", RoutingStrategy.Bubble, typeof(EditValueChangedEventHandler), typeof(BaseEdit));

        protected BaseEdit()
        {
            Focusable = false;
            IsTabStop = false;
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditValueChangedEvent, value); }
            remove { RemoveHandler(EditValueChangedEvent, value); }
        }

        public event ValidationEventHandler Validate;

        /// <summary>Есть ли у последнего введённого значения ошибка проверки.</summary>
        public bool HasValidationError { get; private set; }

        public object ValidationError { get; private set; }

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            RaiseEvent(new EditValueChangedEventArgs(oldValue, newValue));
        }

        protected virtual void OnIsReadOnlyChanged(bool isReadOnly)
        {
        }

        /// <summary>
        /// Runs the Validate handlers on a value the user entered; false keeps the old edit value and
        /// shows the error as the tooltip.
        /// </summary>
        protected bool ValidateValue(object value)
        {
            var args = new ValidationEventArgs(value);
            var handler = Validate;
            if (handler != null) handler(this, args);
            SetValidationError(args.IsValid ? null : args.ErrorContent ?? string.Empty);
            return args.IsValid;
        }

        protected void SetValidationError(object error)
        {
            var hadError = HasValidationError;
            HasValidationError = error != null;
            ValidationError = error;
            // The error is shown only as the control's tooltip, replacing any tooltip set before
            // and cleared when the error goes. DevExpress editors mark an invalid value with an
            // error icon inside the editor.
            if (error != null) ToolTip = error;
            else if (hadError) ClearValue(ToolTipProperty);
            OnValidationErrorChanged();
        }

        protected virtual void OnValidationErrorChanged()
        {
        }
    }
}
