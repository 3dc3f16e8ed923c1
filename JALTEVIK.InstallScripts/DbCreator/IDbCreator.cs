using System.Data;

namespace JALTEVIK.InstallScripts.DbCreator
{
    /// <summary>
    /// Создание и обновление базы данных конкретного поставщика
    /// </summary>
    interface IDbCreator
    {
        /// <summary>
        /// Проверяет, что к базе данных можно подключиться
        /// </summary>
        bool TestConnection();

        /// <summary>
        /// Текущая версия базы данных (последняя запись таблицы marker)
        /// </summary>
        string GetCurrentVersion();

        /// <summary>
        /// Новое (не открытое) подключение к базе данных
        /// </summary>
        IDbConnection CreateConnection();

        /// <summary>
        /// Выполняет команды текста файла скриптов
        /// </summary>
        void ExecuteScript(IDbCommand command, string textFile);

        /// <summary>
        /// Записывает версию базы данных в таблицу marker
        /// </summary>
        void SetVersionScript(IDbCommand command, string version);
    }
}
