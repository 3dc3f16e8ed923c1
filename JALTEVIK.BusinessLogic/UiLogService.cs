using System;
using System.Threading;

namespace JALTEVIK.BusinessLogic
{
    /// <summary>
    /// Счётчик непрочитанных сообщений журнала сеанса для интерфейса
    /// </summary>
    public class UiLogService
    {
        private static readonly UiLogService _instance = new UiLogService();
        private int _unreadMessagesCount;

        public static UiLogService Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Число сообщений, появившихся после последнего просмотра журнала
        /// </summary>
        public int UnreadMessagesCount
        {
            get { return _unreadMessagesCount; }
        }

        /// <summary>
        /// Изменилось число непрочитанных сообщений
        /// </summary>
        public event EventHandler UnreadMessagesChanged;

        public void AddUnreadMessage()
        {
            Interlocked.Increment(ref _unreadMessagesCount);
            OnUnreadMessagesChanged();
        }

        /// <summary>
        /// Журнал просмотрен: непрочитанных сообщений нет
        /// </summary>
        public void ClearUnreadMessages()
        {
            if (Interlocked.Exchange(ref _unreadMessagesCount, 0) != 0)
                OnUnreadMessagesChanged();
        }

        private void OnUnreadMessagesChanged()
        {
            var handler = UnreadMessagesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
