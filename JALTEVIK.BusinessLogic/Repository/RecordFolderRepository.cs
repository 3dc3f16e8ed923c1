/*
 * Stores record folders in record_folder and flags one of them as the default. Every call opens
 * its own connection. Reads go through Read, which also checks on disk whether each folder's
 * directory exists, and single-statement writes go through Execute. Add handles its own connection
 * because it must read the new row id on that connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Папки записи (таблица record_folder); доступность папки определяется при чтении
    /// </summary>
    public class RecordFolderRepository : IRecordFolderRepository
    {
        private const string Select = "select id, path, max_size from record_folder";

        public IEnumerable<IRecordFolder> GetAll()
        {
            return Read(Select + " order by id");
        }

        public IRecordFolder GetDefault()
        {
            // Takes the lowest id among the rows flagged is_default, or returns null when no row
            // is flagged.
            return Read(Select + " where is_default = 1 order by id limit 1").FirstOrDefault();
        }

        public void Add(IRecordFolder folder)
        {
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection, "insert into record_folder (path, max_size) values (@p0, @p1)", folder.Path, folder.MaxSize))
                    command.ExecuteNonQuery();
                // LastInsertRowId belongs to this connection, so it is read before the connection
                // is disposed; the value is narrowed to int.
                folder.Id = (int)connection.LastInsertRowId;
            }
        }

        public void Update(IRecordFolder folder)
        {
            Execute("update record_folder set path = @p1, max_size = @p2 where id = @p0", folder.Id, folder.Path, folder.MaxSize);
        }

        public void Delete(IRecordFolder folder)
        {
            // Only the folder row is removed here; RecordModeRepository.ClearRecordFolder resets
            // the record_mode rows that refer to it.
            Execute("delete from record_folder where id = @p0", folder.Id);
        }

        public void SetDefault(IRecordFolder folder)
        {
            // One statement rewrites the flag on every row. With folders 1, 2 and 3 and id 2, rows
            // 1 and 3 become 0. An id that matches no row clears the default altogether.
            Execute("update record_folder set is_default = case when id = @p0 then 1 else 0 end", folder.Id);
        }

        private static List<IRecordFolder> Read(string sql)
        {
            var result = new List<IRecordFolder>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, sql))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // IsAccessible is not a column: it holds the result of Directory.Exists at
                    // read time, so a folder read earlier may no longer reflect the disk.
                    var path = Convert.ToString(reader["path"]);
                    result.Add(new RecordFolder
                    {
                        Id = Convert.ToInt32(reader["id"]),
                        Path = path,
                        MaxSize = Convert.ToInt64(reader["max_size"]),
                        IsAccessible = Directory.Exists(path)
                    });
                }
            }
            return result;
        }

        private static void Execute(string sql, params object[] values)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, sql, values))
                command.ExecuteNonQuery();
        }
    }
}
