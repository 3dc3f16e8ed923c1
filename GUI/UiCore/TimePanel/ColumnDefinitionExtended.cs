/*
 * A grid column definition with a Visible dependency property, defaulting to true, that collapses
 * the column without losing its configured size. Changing Visible re-coerces Width and MinWidth.
 * The coercion callbacks force both to zero while the column is hidden and otherwise pass the
 * requested value through unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI.UiCore.TimePanel
{
    public class ColumnDefinitionExtended : ColumnDefinition
    {
        static ColumnDefinitionExtended()
        {
            VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnDefinitionExtended),
                                                          new PropertyMetadata(true, OnVisibleChanged));

            // Width defaults to one star share and MinWidth to 0. Both get coercion callbacks so
            // that Visible can override them without overwriting their set values.
            WidthProperty.OverrideMetadata(typeof (ColumnDefinitionExtended),
                                           new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), null,
                                                                         CoerceWidth));

            MinWidthProperty.OverrideMetadata(typeof(ColumnDefinitionExtended),
                                           new FrameworkPropertyMetadata(0.0, null,
                                                                         CoerceMinWidth));
        }

        public static DependencyProperty VisibleProperty;

        public static void SetVisible(DependencyObject obj, bool nVisible)
        {
            obj.SetValue(VisibleProperty, nVisible);
        }

        public static bool GetVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(VisibleProperty);
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        /// <summary>
        /// Width and MinWidth are not assigned here. Re-coercing makes WPF rerun the callbacks
        /// below against the stored base values.
        /// </summary>
        private static void OnVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            obj.CoerceValue(WidthProperty);
            obj.CoerceValue(MinWidthProperty);
        }

        /// <summary>
        /// A hidden column reports a zero width. When it is shown again, the base value passes
        /// through, so a column set to 2* returns to 2* after Visible goes false and then true.
        /// </summary>
        private static object CoerceWidth(DependencyObject obj, object nValue)
        {
            if (((ColumnDefinitionExtended) obj).Visible == false)
            {
                return new GridLength(0);
            }
            return nValue;
        }

        private static object CoerceMinWidth(DependencyObject obj, object nValue)
        {
            if (((ColumnDefinitionExtended) obj).Visible == false)
            {
                return 0.0;
            }
            return nValue;
        } 
    }
}
