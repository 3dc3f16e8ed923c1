namespace JALTEVIK.Integration.Session
{
    /// <summary>
    /// Информация по сессии при авторизации
    /// </summary>
    public class SessionInfo
    {
        /// <summary>
        /// Уникальный id сессии
        /// </summary>
        public System.Guid Guid;
        /// <summary>
        /// Логин авторизованного пользователя
        /// </summary>
        public string Login;
    }
}
