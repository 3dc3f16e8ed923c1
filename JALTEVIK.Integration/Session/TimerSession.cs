/*
 * Wraps a TimerAction that calls the given method after EstimateTime, which SessionClient uses to
 * expire a session. The timer is created stopped and runs only after Start; Stop lets a session be
 * renewed or removed without the callback firing.
 */
using System;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.Integration.Session
{
    public class TimerSession
    {
        #region Constants

        /// <summary>
        /// Время таймера = 172800 сек = 48 часов = 2 суток
        /// </summary>
        private const int EstimateTime = 172800;

        #endregion

        #region Fields

        /// <summary>
        /// id сессии
        /// </summary>
        private System.Guid Guid { get; set; }

        /// <summary>
        /// Таймер
        /// </summary>
        private readonly TimerAction _timer;

        #endregion

        #region Constructor

        public TimerSession(System.Guid guid, Action method)
        {
            Guid = guid;
            // The constant and the callback are handed to TimerAction as is; the timer is only
            // armed when Start is called.
            _timer = new TimerAction(EstimateTime, method, false);
        }

        #endregion

        #region Public methods

        public void Start()
        {
            _timer.Start();
        }
        public void Stop()
        {
            _timer.Stop();
        }
        #endregion
    }
}
