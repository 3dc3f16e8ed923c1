using System;
using System.Linq;
using System.Data.SQLite;
using JALTEVIK.Data;

namespace ExportImportUtilite.ExportImportHelpers
{
    /// <summary>
    /// Compares the marker version stored in a database file with the version seen through the
    /// entity context.
    /// </summary>
    public static class DatabaseHelper
    {
        /// <summary>
        /// Метод возвращает версию базы данных
        /// </summary>
        /// <param name="pathToDb">Путь к базе данных</param>
        /// <returns>Строку с данными о версии. При отсутствии таблицы, в поле version или получении исключения
        /// возвращается string.Empty</returns>
        private static string GetVersion(string pathToDb)
        {
            using (var conn = new SQLiteConnection("Data Source=" + pathToDb))
            {
                var version = string.Empty;
                try
                {
                    using (var command = new SQLiteCommand(conn))
                    {
                        conn.Open();
                        // The row with the largest id is taken as the version; with an empty table
                        // nothing is read and the result stays empty.
                        command.CommandText = "select version from marker where id = (select max(id) from marker)";
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                                version = reader["version"].ToString();
                        }
                    }
                }
                catch (SQLiteException)
                {
                    // пропуск исключения, несоответствия в базе данных, например, отсутствие таблицы
                    // возвращается string.Empty
                }
                // Only SQLiteException is caught; other failures, such as a bad path format,
                // propagate to the caller.
                return version;
            }
        }

        /// <summary>
        /// Получить текущее значение версии
        /// </summary>
        /// <returns>Версия из таблицы marker или string.Empty при возникновении исключения
        /// обращения к базе данных</returns>
        public static string GetCurrentVersion()
        {
            var version = string.Empty;

            try
            {
                using (var context = new JalteVikEntities())
                {
                    // Loads the whole marker table and takes the last row in its returned order;
                    // with no rows LastOrDefault gives null and the NullReferenceException below
                    // turns that into an empty string.
                    version = context.markers.ToList().LastOrDefault().version;
                }
            }
            catch (NullReferenceException)
            {
                // пропуск исключения, несоответствия в базе данных, например, отсутствие таблицы
                // возвращается string.Empty
            }
            catch (SQLiteException)
            {
            }
            return version;
        }

        /// <summary>
        /// Сравнить с текущим значением версии
        /// </summary>
        /// <returns>Равно ли значение в файле базы данных текущему</returns>
        public static bool CompareDbVersions(string pathToDb)
        {
            // An empty path gives false without opening anything; two empty versions, such as both
            // tables missing, compare equal and give true.
            return !string.IsNullOrEmpty(pathToDb) && string.Equals(GetVersion(pathToDb), GetCurrentVersion());
        }
    }
}
