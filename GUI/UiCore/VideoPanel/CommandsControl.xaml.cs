/*
 * Play control bar that forwards Play, Pause and Stop clicks to the playback strategy it is given.
 * The synchronize button does not move any cells itself; it raises a bubbling SynchronizeTime
 * event carrying the strategy's reference time. ApplySynchronize is the entry that passes a time
 * on to the strategy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GUI.UiCore.VideoPanel.PlayStrategy;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Панель команд воспроизведения для всех ячеек
    /// </summary>
    public partial class CommandsControl : UserControl
    {
        /// <summary>
        /// Because the event bubbles, any ancestor of this control can handle the request.
        /// </summary>
        public static readonly RoutedEvent SynchronizeTimeEvent = EventManager.RegisterRoutedEvent(
            "SynchronizeTime", RoutingStrategy.Bubble, typeof(SynchronizeEventHandler), typeof(CommandsControl));

        private IPlayStrategy _strategy;

        public CommandsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before any button click or ApplySynchronize, since they use _strategy
        /// directly.
        /// </summary>
        public void SetStrategy(IPlayStrategy strategy)
        {
            _strategy = strategy;
        }

        public void ApplySynchronize(DateTime time)
        {
            _strategy.Synchronize(time);
        }

        private void Play_OnClick(object sender, RoutedEventArgs e)
        {
            _strategy.Play();
        }

        private void Pause_OnClick(object sender, RoutedEventArgs e)
        {
            _strategy.Pause();
        }

        private void Stop_OnClick(object sender, RoutedEventArgs e)
        {
            _strategy.Stop();
        }

        private void Synchronize_OnClick(object sender, RoutedEventArgs e)
        {
            var time = _strategy.ReferenceTime;
            // With no reference time, for example when no cell has a channel, no event is raised.
            if (time.HasValue)
                RaiseEvent(new SynchronizeRoutedEventArgs(SynchronizeTimeEvent, time.Value));
        }
    }
}
