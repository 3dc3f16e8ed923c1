/*
 * Reads and writes grid_scheme rows and opens a new connection for each call. Reads come back
 * sorted by cell count and then by id. Every write goes through one helper that binds the same
 * four scheme fields.
 */
using System;
using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Схемы сеток наблюдения (таблица grid_scheme), по возрастанию числа ячеек
    /// </summary>
    public class GridSchemeRepository : IRepository<IGridScheme>
    {
        public IEnumerable<IGridScheme> GetAll()
        {
            var result = new List<IGridScheme>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select id, name, row_count, column_count from grid_scheme order by row_count * column_count, id"))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    result.Add(new GridScheme(Convert.ToInt64(reader["id"]), Convert.ToString(reader["name"]),
                        Convert.ToInt32(reader["row_count"]), Convert.ToInt32(reader["column_count"])));
            }
            return result;
        }

        public void Add(IGridScheme item)
        {
            // The id is written from the item itself.
            Execute("insert into grid_scheme (id, name, row_count, column_count) values (@p0, @p1, @p2, @p3)", item);
        }

        public void Update(IGridScheme item)
        {
            Execute("update grid_scheme set name = @p1, row_count = @p2, column_count = @p3 where id = @p0", item);
        }

        public void Remove(IGridScheme item)
        {
            Execute("delete from grid_scheme where id = @p0", item);
        }

        private static void Execute(string sql, IGridScheme item)
        {
            // Values are always passed as Id, Name, Rows, Columns, so each statement must use @p0
            // for the id, @p1 for the name, and @p2 and @p3 for rows and columns. Remove's
            // statement refers only to @p0.
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, sql, item.Id, item.Name, item.Rows, item.Columns))
                command.ExecuteNonQuery();
        }
    }
}
