/*
 * Runs the installer's database update through TestDatabase on fresh temp folders, then reads the
 * result from the markers table and sqlite_master. Every scripts folder becomes a marker, a second
 * run changes nothing, a failing script rolls back the whole run, folders run in version order,
 * and the script parser keeps trigger bodies in one piece. Tests that add folders to the shared
 * SQLiteScripts directory do it under TestDatabase.Lock and delete them in finally, so no other
 * installer run sees them.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using JALTEVIK.Data;
using JALTEVIK.InstallScripts.DbCreator;
using Xunit;

namespace Tests.Installer
{
    [Collection("Database")]
    public class InstallerTests
    {
        /// <summary>
        /// The tests that add subfolders here rely on the installer running this folder's
        /// subfolders, whose names become the marker versions.
        /// </summary>
        private static readonly string Scripts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLiteScripts");

        private static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "jaltevik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Database.Path is global and is repointed to the new folder. RunInstaller makes this
            // folder current while the installer creates the database.
            Database.Path = Path.Combine(folder, Database.FileName);
            return folder;
        }

        private static List<string> Markers()
        {
            using (var entities = new JalteVikEntities())
                return entities.markers.Select(m => m.version).ToList();
        }

        private static List<string> Tables()
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select name from sqlite_master where type = 'table' and name not like 'sqlite%' order by name"))
            using (var reader = command.ExecuteReader())
            {
                var names = new List<string>();
                while (reader.Read())
                    names.Add(reader.GetString(0));
                return names;
            }
        }

        [Fact]
        public void NewDatabaseGetsEveryFolderAndTheLastMarkerAndASecondRunDoesNothing()
        {
            var folder = NewFolder();
            var maximum = 0;
            // OnInitialization reports the run's total step count in Maximum.
            TestDatabase.RunInstaller(folder, c => c.OnInitialization += (s, e) => maximum = e.Maximum);

            var folders = Directory.GetDirectories(Scripts).Select(Path.GetFileName).OrderBy(n => n).ToList();
            Assert.Equal(folders, Markers());
            // Maximum equals the number of .sql files across all folders, so progress counts
            // scripts, not folders.
            Assert.Equal(Directory.GetFiles(Scripts, "*.sql", SearchOption.AllDirectories).Length, maximum);
            Assert.Contains("settings", Tables());

            var initialized = false;
            var finished = 0;
            // On an up-to-date database the second run raises no OnInitialization, but it still
            // raises OnFinish once.
            TestDatabase.RunInstaller(folder, c =>
            {
                c.OnInitialization += (s, e) => initialized = true;
                c.OnFinish += (s, e) => finished++;
            });
            Assert.False(initialized);
            Assert.Equal(1, finished);
            Assert.Equal(folders, Markers());
        }

        [Fact]
        public void FailingScriptRollsBackEveryFolderOfThatRun()
        {
            var folder = NewFolder();
            TestDatabase.RunInstaller(folder);
            var markers = Markers();
            var tables = Tables();
            lock (TestDatabase.Lock)
            {
                var good = Directory.CreateDirectory(Path.Combine(Scripts, "9.9.9.8")).FullName;
                var bad = Directory.CreateDirectory(Path.Combine(Scripts, "9.9.9.9")).FullName;
                try
                {
                    File.WriteAllText(Path.Combine(good, "001_extra.sql"), "CREATE TABLE extra (x INTEGER);");
                    File.WriteAllText(Path.Combine(bad, "001_extra_again.sql"), "CREATE TABLE other (y INTEGER);\r\nCREATE TABLE extra (x INTEGER);");
                    var finished = false;
                    TestDatabase.RunInstaller(folder, c => c.OnFinish += (s, e) => finished = true);
                    // The failing run still raises OnFinish instead of throwing out of
                    // RunInstaller.
                    Assert.True(finished);
                }
                finally
                {
                    Directory.Delete(good, true);
                    Directory.Delete(bad, true);
                }
            }
            Assert.Equal(markers, Markers());
            Assert.Equal(tables, Tables());
        }

        [Fact]
        public void FoldersRunInVersionOrder()
        {
            var folder = NewFolder();
            lock (TestDatabase.Lock)
            {
                var nine = Directory.CreateDirectory(Path.Combine(Scripts, "9.9.9.9")).FullName;
                var ten = Directory.CreateDirectory(Path.Combine(Scripts, "9.9.9.10")).FullName;
                // The empty folders are deleted without recursion, which works only because the
                // installer run leaves nothing in them.
                try { TestDatabase.RunInstaller(folder); }
                finally { Directory.Delete(nine); Directory.Delete(ten); }
            }
            Assert.Equal(new[] { "9.9.9.9", "9.9.9.10" }, Markers().Skip(Markers().Count - 2));
        }

        [Fact]
        public void ParseCommandsKeepsATriggerBodyWhole()
        {
            const string script = "CREATE TABLE a (x INTEGER);\r\nCREATE TRIGGER a_insert AFTER INSERT ON a BEGIN\r\n\tUPDATE a SET x = x + 1;\r\n\tUPDATE a SET x = x * 10;\r\nEND;\r\n";
            var creator = new SQLiteDbCreator();
            // Blank pieces between commands are dropped before counting.
            var commands = creator.ParseCommands(script).Where(c => c.Trim().Length > 0).ToList();
            // Two commands: the table, and the whole trigger with both UPDATEs despite their inner
            // semicolons.
            Assert.Equal(2, commands.Count);
            Assert.Contains("x * 10", commands[1]);

            using (var connection = new SQLiteConnection("Data Source=:memory:"))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    creator.ExecuteScript(command, script);
                    command.CommandText = "INSERT INTO a (x) VALUES (1); SELECT x FROM a";
                    // The trigger ran both updates in order: (1 + 1) × 10 = 20.
                    Assert.Equal(20L, Convert.ToInt64(command.ExecuteScalar()));
                }
            }
        }
    }
}
