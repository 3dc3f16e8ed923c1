using System;
using System.Collections.Generic;

namespace JALTEVIK.Data
{
    /// <summary>
    /// Отметка о версии базы данных (таблица marker)
    /// </summary>
    public class marker
    {
        public long id { get; set; }
        public string version { get; set; }
    }

    /// <summary>
    /// Контекст базы данных JalteVik.sqlite
    /// </summary>
    public class JalteVikEntities : IDisposable
    {
        /// <summary>
        /// Отметки о версиях в порядке id
        /// </summary>
        public IEnumerable<marker> markers
        {
            get
            {
                var result = new List<marker>();
                using (var connection = Database.OpenConnection())
                using (var command = Database.CreateCommand(connection, "select id, version from marker order by id"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(new marker { id = Convert.ToInt64(reader["id"]), version = Convert.ToString(reader["version"]) });
                }
                return result;
            }
        }

        public void Dispose()
        {
        }
    }
}
