using System;
using System.IO;
using JALTEVIK.Data;
using Tests.Installer;

namespace Tests.Integration
{
    /// <summary>
    /// Database made by the installer, with a perimeter and an external alarm rule added:
    /// Camera (connected; channel 1 with PTZ, two streams and RTSP links; channel 2 without PTZ
    /// and without a link), Offline (no address, so it fails to connect), Deleting and Removed.
    /// </summary>
    public static class IntegrationDatabase
    {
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
            Execute(@"insert into device (guid, name, ip, port, login, password, vendor, deleted) values
                ('" + Camera + "', 'Camera', 'localhost', 8000, 'admin', '12345', 2, 0), ('" + Offline + "', 'Offline', '', 8000, 'admin', '', 1, 0), ('" + Deleting + "', 'Deleting', 'localhost', 8000, 'admin', '', 0, 1), ('" + Removed + "', 'Removed', 'localhost', 8000, 'admin', '', 0, 2)");
            Execute(@"insert into channel (device_id, number, name, ptz, max_preset, max_tour) values
                (1, 1, 'PTZ', 1, 10, 4), (1, 2, 'Fixed', 0, 0, 0), (2, 1, 'Offline 1', 1, 10, 4), (3, 1, 'Deleting 1', 1, 10, 4), (4, 1, 'Removed 1', 0, 0, 0)");
            Execute("insert into stream (channel_id, type) values (1, 0), (1, 1), (2, 0), (3, 0), (4, 0), (5, 0)");
            Execute("insert into channel_rtsp (channel_id, number, link) values (1, 0, 'rtsp://localhost:8554/ch1/main'), (1, 1, 'rtsp://localhost/ch1/sub')");
            Execute("insert into alarm_rule (guid, name, event_type) values ('" + Rule + "', 'Gate', 1), ('22222222-0000-0000-0000-000000000002', 'Motion', 0)");
            Execute("insert into alarm_reaction (rule_id, reaction_type, device_guid, channel_number, value) values (1, 1, '" + Camera + "', 1, 5), (1, 0, '" + Camera + "', 2, 1), (1, 1, '" + Offline + "', 1, 3)");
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
