/*
 * Routed-event arguments that carry a record event type and a visibility flag. Both are read-only
 * and are set only through the four-argument constructor.
 */
using System.Windows;
using API;
using GUI.Client;

namespace GUI.UiCore.TimePanel
{
    public class CheckedTimeLineRoutedEventArgs : RoutedEventArgs
    {
        #region Properties

        private RecordEventType type;

        public RecordEventType Type
        {
            get { return type; }
        }

        private bool visible;

        public bool Visible
        {
            get { return visible; }
        }
        #endregion

        #region Ctor

        /// <summary>
        /// The first three constructors leave Type at its default value and Visible false.
        /// </summary>
        public CheckedTimeLineRoutedEventArgs()
            : base()
        {
        }

        public CheckedTimeLineRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public CheckedTimeLineRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public CheckedTimeLineRoutedEventArgs(RoutedEvent routedEvent, object source, RecordEventType type, bool visible)
            : base (routedEvent, source)
        {
            this.type = type;
            this.visible = visible;
        }
        #endregion
    }
}
