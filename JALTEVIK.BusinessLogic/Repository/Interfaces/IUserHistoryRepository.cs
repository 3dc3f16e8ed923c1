using System;
using System.Collections.Generic;

namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    /// <summary>
    /// История сеансов пользователей (журнал сеансов)
    /// </summary>
    public interface IUserHistoryRepository
    {
        void Add(DateTime time, string userName, UserHistoryEventTypes eventType);

        /// <summary>
        /// Записи за период [from, to] по времени; userName пустой - все пользователи
        /// </summary>
        IList<UserHistoryRecord> Find(DateTime from, DateTime to, string userName);
    }

    /// <summary>
    /// Событие сеанса пользователя
    /// </summary>
    public enum UserHistoryEventTypes
    {
        Login,
        Logout,
        Block,
        UnBlock
    }

    /// <summary>
    /// Запись журнала сеансов
    /// </summary>
    public class UserHistoryRecord
    {
        private static readonly string[] EventTexts = { "Вход в систему", "Выход из системы", "Блокировка", "Разблокировка" };

        public DateTime Time { get; set; }
        public string UserName { get; set; }
        public UserHistoryEventTypes EventType { get; set; }

        public string EventText
        {
            get { return EventTexts[(int)EventType]; }
        }
    }
}
