/*
 * Builds the integration test database in three steps: TestDatabase.Create makes the database,
 * then the sample SQL file copied next to the test binaries is run against it, then a records
 * folder is made beside the database file. Execute and Scalar open a new connection for each call
 * and dispose it afterwards.
 */
using System;
using System.IO;
using JALTEVIK.Data;
using Tests.Installer;

namespace Tests.Integration
{
    /// <summary>
    /// Database made by the installer, with the example host's sample perimeter and alarm rules
    /// (examples/IntegrationHost/sample-perimeter.sql).
    /// </summary>
    public static class IntegrationDatabase
    {
        /// <summary>
        /// Ids the tests look up in the loaded perimeter and rule service; the J5 theory rows
        /// repeat the device ids as strings.
        /// </summary>
        public static readonly Guid Camera = new Guid("11111111-0000-0000-0000-000000000001");
        public static readonly Guid Offline = new Guid("11111111-0000-0000-0000-000000000002");
        public static readonly Guid Deleting = new Guid("11111111-0000-0000-0000-000000000003");
        public static readonly Guid Removed = new Guid("11111111-0000-0000-0000-000000000004");
        public static readonly Guid Rule = new Guid("22222222-0000-0000-0000-000000000001");

        /// <summary>
        /// Creates the database and returns a new folder for recordings
        /// </summary>
        public static string Create()
        {
            var path = TestDatabase.Create();
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-perimeter.sql")));
            // The recordings folder sits beside the file that TestDatabase.Create returned;
            // CreateDirectory does nothing if the folder already exists.
            var records = Path.Combine(Path.GetDirectoryName(path), "records");
            Directory.CreateDirectory(records);
            return records;
        }

        public static void Execute(string sql)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, sql))
                command.ExecuteNonQuery();
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, sql, values))
                return command.ExecuteScalar();
        }
    }
}
