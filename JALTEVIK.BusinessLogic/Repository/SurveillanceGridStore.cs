using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Чтение и запись раскладок (таблицы surveillance_grid и surveillance_grid_cell). Сохранённые
    /// раскладки не имеют номера экрана; текущая раскладка экрана хранит его и Id сохранённой
    /// раскладки, из которой она открыта.
    /// </summary>
    internal static class SurveillanceGridStore
    {
        public static List<ISurveillanceGrid> Read(ISystemPerimeter perimeter, IEnumerable<IGridScheme> schemes,
            string where, params object[] values)
        {
            var result = new List<ISurveillanceGrid>();
            var rows = new Dictionary<long, ISurveillanceGrid>();
            var schemeList = schemes.ToList();
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection,
                    "select id, name, grid_scheme_id, case when screen_number is null then id else saved_grid_id end as grid_id from surveillance_grid where " + where + " order by id", values))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var schemeId = Convert.ToInt64(reader["grid_scheme_id"]);
                        var grid = new SurveillanceGrid
                        {
                            Name = Convert.ToString(reader["name"]),
                            GridScheme = schemeList.FirstOrDefault(s => s.Id == schemeId) ?? schemeList.FirstOrDefault()
                        };
                        // Id сохранённой раскладки - её строка, текущая ссылается на сохранённую.
                        grid.Id = Convert.ToInt64(reader["grid_id"]);
                        rows.Add(Convert.ToInt64(reader["id"]), grid);
                        result.Add(grid);
                    }
                }
                foreach (var row in rows)
                    ReadCells(connection, perimeter, row.Key, row.Value);
            }
            return result;
        }

        private static void ReadCells(SQLiteConnection connection, ISystemPerimeter perimeter, long rowId, ISurveillanceGrid grid)
        {
            using (var command = Database.CreateCommand(connection,
                "select position, device_guid, channel_number, stream_type, keep_aspect_ratio from surveillance_grid_cell where grid_id = @p0 order by position", rowId))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Канал удалённого из периметра устройства в раскладку не попадает.
                    var channel = perimeter.GetChannel(Guid.Parse(Convert.ToString(reader["device_guid"])),
                        Convert.ToInt32(reader["channel_number"]), false);
                    if (channel == null)
                        continue;
                    grid.Cells.Add(new SurveillanceCell(Convert.ToInt32(reader["position"]), channel)
                    {
                        StreamType = (Entities.DeviceOriented.StreamTypes)Convert.ToInt32(reader["stream_type"]),
                        KeepAspectRatio = Convert.ToInt64(reader["keep_aspect_ratio"]) != 0
                    });
                }
            }
        }

        /// <summary>
        /// Записать строку раскладки и её ячейки; rowId 0 добавляет новую строку
        /// </summary>
        public static long Write(ISurveillanceGrid grid, long rowId, int? screenNumber, long savedGridId)
        {
            using (var connection = Database.OpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                if (rowId == 0)
                {
                    using (var command = Database.CreateCommand(connection,
                        "insert into surveillance_grid (name, grid_scheme_id, screen_number, saved_grid_id) values (@p0, @p1, @p2, @p3)",
                        grid.Name ?? string.Empty, grid.GridScheme.Id, screenNumber, savedGridId))
                        command.ExecuteNonQuery();
                    rowId = connection.LastInsertRowId;
                }
                else
                {
                    using (var command = Database.CreateCommand(connection,
                        "update surveillance_grid set name = @p1, grid_scheme_id = @p2, saved_grid_id = @p3 where id = @p0",
                        rowId, grid.Name ?? string.Empty, grid.GridScheme.Id, savedGridId))
                        command.ExecuteNonQuery();
                }
                Execute(connection, "delete from surveillance_grid_cell where grid_id = @p0", rowId);
                foreach (var cell in grid.Cells)
                {
                    Execute(connection,
                        "insert into surveillance_grid_cell (grid_id, position, device_guid, channel_number, stream_type, keep_aspect_ratio) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                        rowId, cell.GridPosition, cell.Channel.CoupledDevice.DeviceGuid.ToString(), cell.Channel.ChannelNumber,
                        (int)cell.StreamType, cell.KeepAspectRatio ? 1 : 0);
                }
                transaction.Commit();
            }
            return rowId;
        }

        public static void Delete(long rowId)
        {
            using (var connection = Database.OpenConnection())
            {
                Execute(connection, "delete from surveillance_grid_cell where grid_id = @p0", rowId);
                Execute(connection, "delete from surveillance_grid where id = @p0", rowId);
            }
        }

        public static void Execute(SQLiteConnection connection, string sql, params object[] values)
        {
            using (var command = Database.CreateCommand(connection, sql, values))
                command.ExecuteNonQuery();
        }
    }
}
