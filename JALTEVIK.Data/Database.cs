using System;
using System.Data.SQLite;
using System.IO;

namespace JALTEVIK.Data
{
    /// <summary>
    /// Подключение к базе данных JalteVik.sqlite. Файл ищется в папке данных приложения
    /// (DataDirectory), иначе в папке программы.
    /// </summary>
    public static class Database
    {
        public const string FileName = "JalteVik.sqlite";

        private static string _path;

        /// <summary>
        /// Полный путь к файлу базы данных
        /// </summary>
        public static string Path
        {
            get
            {
                if (_path != null)
                    return _path;
                var directory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                return System.IO.Path.Combine(string.IsNullOrEmpty(directory) ? AppDomain.CurrentDomain.BaseDirectory : directory, FileName);
            }
            set { _path = value; }
        }

        /// <summary>
        /// Открытое подключение к базе данных
        /// </summary>
        public static SQLiteConnection OpenConnection()
        {
            var connection = new SQLiteConnection("Data Source=" + Path);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Команда с параметрами @p0, @p1, ... по порядку значений
        /// </summary>
        public static SQLiteCommand CreateCommand(SQLiteConnection connection, string sql, params object[] values)
        {
            var command = new SQLiteCommand(sql, connection);
            for (var i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return command;
        }
    }
}
