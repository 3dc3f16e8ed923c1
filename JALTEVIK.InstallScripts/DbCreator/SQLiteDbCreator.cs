/*
 * Implements the SQLite side of the upgrade: testing the connection, reading the newest row of the
 * marker table, splitting a script file into statements and running them, and inserting a version
 * row. Every connection uses the same fixed connection string. ExecuteScript and SetVersionScript
 * work on a command the caller created on its own open connection, and each leaves the command
 * text set to its last statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using JALTEVIK.InstallScripts.Utils;
using JALTEVIK.Utils;
using System.Data.SQLite;

namespace JALTEVIK.InstallScripts.DbCreator
{
    class SQLiteDbCreator : IDbCreator
    {
        private const string connectionString = "provider=System.Data.SQLite;provider connection string=&quot;data source=JalteVik.sqlite;";

        public string GetCurrentVersion()
        {
            string version = "0.0.0.0";

            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();

                try
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "select version from marker where id = (select max(id) from marker)";

                        var result = command.ExecuteScalar();

                        if (result is DBNull)
                            return version;

                        version = Convert.ToString(result);
                    }
                }
                catch (Exception e)
                {
                    Logger.Write(Resource.CurrentVersionError);
                    Logger.Write(e.Message);
                    Logger.Write(e.StackTrace);
                }
            }

            Logger.Write(Resource.CurrentVersion, version);
            return version;
        }

        /// <summary>
        /// Opens and immediately disposes a connection; any exception while opening counts as
        /// failure and is logged.
        /// </summary>
        public bool TestConnection()
        {
            Logger.Write(Resource.ConnectionTestStart);
            try
            {
                using (var connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                }
            }
            catch (Exception e)
            {
                Logger.Write(Resource.ConnectionTestError);
                Logger.Write(e.Message);
                Logger.Write(e.StackTrace);
                return false;
            }
            Logger.Write(Resource.ConnectionTestEnd);
            return true;
        }

        /// <summary>
        /// Returned unopened; the caller opens and disposes it.
        /// </summary>
        public IDbConnection CreateConnection()
        {
            return new SQLiteConnection(connectionString);
        }

        /// <summary>
        /// Each piece from ParseCommands runs as its own statement, in order. An exception from any
        /// statement outside the two tolerated kinds stops the loop and reaches the caller.
        /// </summary>
        public void ExecuteScript(IDbCommand command, string textFile)
        {
            var commands = ParseCommands(textFile);

            foreach (var cmd in commands)
            {
                if (string.IsNullOrEmpty(cmd))
                    continue;

                // Whitespace-only pieces, such as the line break after the last semicolon, are
                // dropped by this trim and the check below.
                var sql = cmd.Trim();

                if (string.IsNullOrEmpty(sql))
                    continue;

                // Only CRLF pairs and tabs become spaces; a lone LF stays in the text.
                sql = sql.Replace("\r\n", " ");
                sql = sql.Replace("\t", " ");

                Logger.Write(Resource.RunScript, sql);
                command.CommandText = sql;

                // Both tests ignore case. A failure in a statement that adds a column or creates
                // an index, for instance because it already exists, is ignored and the loop goes
                // on.
                if (sql.ToLower().Contains("add column") || sql.ToUpper().Contains("CREATE INDEX"))
                {
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch {}
                }
                else
                {
                    command.ExecuteNonQuery();       
                }
            }
        }

        /// <summary>
        /// Splits on semicolons, then rejoins pieces from one containing the word "begin" up to one
        /// containing the word "end", so a trigger body runs as one command.
        /// </summary>
        public List<string> ParseCommands(string textFile)
        {
            // Разспарсиваем для выполнения отдельными командами
            var items = textFile.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            var queries = new List<string>();

            for (int i = 0; i < items.Length; i++)
            {
                var query = items[i];

                // The tests are case-insensitive whole-word matches, so a name such as "end_time"
                // does not count. If no later piece contains "end", the rest of the file is
                // joined.
                if (Regex.IsMatch(query, @"\bbegin\b", RegexOptions.IgnoreCase) && !Regex.IsMatch(query, @"\bend\b", RegexOptions.IgnoreCase))
                {
                    // Example: "CREATE TRIGGER t AFTER INSERT ON a BEGIN UPDATE b SET x = 1;
                    // UPDATE c SET y = 2; END;" splits into a BEGIN piece, " UPDATE c SET y = 2"
                    // and " END". The loop appends the second piece, finds no end, appends the
                    // third, finds end and stops, which yields one command with the semicolons put
                    // back as "; ".
                    do
                    {
                        // A begin piece with nothing after it is added unchanged.
                        if (i + 1 >= items.Length)
                            break;
                        i++;
                        query += "; " + items[i];

                    } while (i < items.Length && !Regex.IsMatch(items[i], @"\bend\b", RegexOptions.IgnoreCase));
                }

                queries.Add(query);
            }

            return queries;
        }

        /// <summary>
        /// Adds a new marker row rather than updating one; GetCurrentVersion later reads the row
        /// with the highest id.
        /// </summary>
        public void SetVersionScript(IDbCommand command, string version)
        {
            Logger.Write(Resource.SetCurrentVersionDBStart, version);

            command.CommandText = "INSERT INTO [marker]([version]) VALUES (@version)";
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@version";
            parameter.Value = version;
            command.Parameters.Add(parameter);
            command.ExecuteNonQuery();
            // Needed because the same command object goes on to run the next folder's scripts.
            command.Parameters.Clear();

            Logger.Write(Resource.SetCurrentVersionDBEnd);
        }
    }
}
