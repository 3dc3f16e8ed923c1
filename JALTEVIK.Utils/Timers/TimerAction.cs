using System;
using System.Threading;

namespace JALTEVIK.Utils.Timers
{
    /// <summary>
    /// Выполняет действие через заданное число секунд после Start(); повторно, если задан repeat.
    /// Stop() отменяет ещё не выполненное действие; Start() после Stop() начинает отсчёт заново.
    /// </summary>
    public class TimerAction : IDisposable
    {
        private readonly long _dueTime;
        private readonly Action _action;
        private readonly bool _repeat;
        private readonly Timer _timer;

        public TimerAction(int seconds, Action action) : this(seconds, action, false)
        {
        }

        public TimerAction(int seconds, Action action, bool repeat)
        {
            if (action == null) throw new ArgumentNullException("action");
            _dueTime = Math.Max(0, seconds) * 1000L;
            _action = action;
            _repeat = repeat;
            _timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void Start()
        {
            _timer.Change(_dueTime, _repeat ? _dueTime : Timeout.Infinite);
        }

        public void Stop()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void OnTimer(object state)
        {
            _action();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
