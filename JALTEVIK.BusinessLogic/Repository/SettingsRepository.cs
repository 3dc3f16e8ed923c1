using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Настройки приложения в таблице settings (имя - значение)
    /// </summary>
    public static class SettingsRepository
    {
        /// <returns>null, если настройки нет</returns>
        public static string Get(string name)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select value from settings where name = @p0", name))
                return command.ExecuteScalar() as string;
        }

        public static void Set(string name, string value)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "insert or replace into settings (name, value) values (@p0, @p1)", name, value))
                command.ExecuteNonQuery();
        }
    }
}
