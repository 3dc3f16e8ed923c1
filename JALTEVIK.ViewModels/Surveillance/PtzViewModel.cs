/*
 * Drives a channel's pan-tilt-zoom camera. It lists preset and tour numbers up to the channel's
 * maximum indices, keeps the chosen ones, and sends go-to-preset, start-tour and stop-tour
 * requests to the channel through commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Surveillance
{
    /// <summary>
    /// Управление поворотной камерой канала: предустановки и туры
    /// </summary>
    public class PtzViewModel : ObservableObject
    {
        private readonly IChannel _channel;
        /// <summary>
        /// Selections start at 1 even when the channel offers no presets or tours.
        /// </summary>
        private int _selectedPreset = 1;
        private int _selectedTour = 1;

        public PtzViewModel(IChannel channel)
        {
            _channel = channel;
            // The command parameter is ignored, and DirectCommand always reports CanExecute as
            // true, so the IsEnabled checks below are the only guard.
            GoToPresetCommand = new DirectCommand<object>(p => GoToPreset());
            StartTourCommand = new DirectCommand<object>(p => StartTour());
            StopTourCommand = new DirectCommand<object>(p => StopTour());
        }

        public bool IsEnabled
        {
            get { return _channel.PtzEnabled; }
        }

        public IEnumerable<int> Presets
        {
            // Numbers run from 1 to MaxPresetIndex, so 3 gives 1, 2, 3; a zero or negative maximum
            // gives an empty list instead of throwing.
            get { return Enumerable.Range(1, System.Math.Max(0, _channel.MaxPresetIndex)); }
        }

        public IEnumerable<int> Tours
        {
            get { return Enumerable.Range(1, System.Math.Max(0, _channel.MaxTourIndex)); }
        }

        public int SelectedPreset
        {
            get { return _selectedPreset; }
            set { Set(ref _selectedPreset, value); }
        }

        public int SelectedTour
        {
            get { return _selectedTour; }
            set { Set(ref _selectedTour, value); }
        }

        public ICommand GoToPresetCommand { get; private set; }
        public ICommand StartTourCommand { get; private set; }
        public ICommand StopTourCommand { get; private set; }

        private void GoToPreset()
        {
            // IsEnabled is read at call time, so with PTZ disabled each command does nothing.
            if (IsEnabled)
                _channel.PtzGoToPreset(SelectedPreset);
        }

        private void StartTour()
        {
            if (IsEnabled)
                _channel.PtzStartTour(SelectedTour);
        }

        private void StopTour()
        {
            if (IsEnabled)
                _channel.PtzStopTour();
        }
    }
}
