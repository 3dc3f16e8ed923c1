/*
 * Sends each playback command to every video cell that currently has a channel, and picks the time
 * the cells should align to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.Controls.VideoControls.MediaSourcePlayer;

namespace GUI.UiCore.VideoPanel.PlayStrategy
{
    /// <summary>
    /// Синхронное воспроизведение: каждая команда — всем ячейкам с открытым каналом
    /// </summary>
    public class SyncPlayStrategy : IPlayStrategy
    {
        /// <summary>
        /// Holds the caller's list itself, so cells added to it later are included.
        /// </summary>
        private readonly List<IVideoControl> _controls;

        public SyncPlayStrategy(List<IVideoControl> controls)
        {
            _controls = controls;
        }

        private IEnumerable<IVideoControl> Active
        {
            // Re-evaluated on each use, so every command sees channels opened or closed since the
            // previous one.
            get { return _controls.Where(c => c.HasChannel); }
        }

        public void Play()
        {
            foreach (var control in Active)
                control.Play();
        }

        public void Pause()
        {
            foreach (var control in Active)
                control.Pause();
        }

        public void Stop()
        {
            foreach (var control in Active)
                control.Stop();
        }

        public void Synchronize(DateTime time)
        {
            foreach (var control in Active)
                control.CurrentTimeVideo = time;
        }

        public DateTime? ReferenceTime
        {
            get
            {
                // Prefers the first playing cell, falls back to the first cell with a channel, and
                // returns null if no cell has a channel.
                var control = Active.FirstOrDefault(c => c.IsPlaying) ?? Active.FirstOrDefault();
                return control == null ? (DateTime?)null : control.CurrentTimeVideo;
            }
        }
    }
}
