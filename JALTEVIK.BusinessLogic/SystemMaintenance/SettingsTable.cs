using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    /// <summary>
    /// Значения таблицы settings (name, value)
    /// </summary>
    internal static class SettingsTable
    {
        /// <returns>null, если значения нет</returns>
        public static string Get(string name)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select value from settings where name = @p0", name))
                return command.ExecuteScalar() as string;
        }

        public static void Set(string name, string value)
        {
            Execute("insert or replace into settings (name, value) values (@p0, @p1)", name, value);
        }

        public static void Remove(string name)
        {
            Execute("delete from settings where name = @p0", name);
        }

        private static void Execute(string sql, params object[] values)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, sql, values))
                command.ExecuteNonQuery();
        }
    }
}
