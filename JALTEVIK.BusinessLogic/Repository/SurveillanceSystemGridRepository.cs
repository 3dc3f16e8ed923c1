using System;
using System.Linq;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Текущие раскладки экранов наблюдения (строки surveillance_grid с номером экрана) и
    /// положение окон (таблица surveillance_window)
    /// </summary>
    public class SurveillanceSystemGridRepository : ISurveillanceSystemGridRepository
    {
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly IRepository<IGridScheme> _gridSchemeRepository;

        public SurveillanceSystemGridRepository(ISystemPerimeter systemPerimeter, IRepository<IGridScheme> gridSchemeRepository)
        {
            _systemPerimeter = systemPerimeter;
            _gridSchemeRepository = gridSchemeRepository;
        }

        public ISurveillanceGrid GetGrid(int screenNumber)
        {
            return SurveillanceGridStore.Read(_systemPerimeter, _gridSchemeRepository.GetAll(), "screen_number = @p0", screenNumber)
                .FirstOrDefault();
        }

        public void SaveGrid(int screenNumber, ISurveillanceGrid grid)
        {
            long rowId;
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select id from surveillance_grid where screen_number = @p0", screenNumber))
                rowId = Convert.ToInt64(command.ExecuteScalar() ?? 0L);
            SurveillanceGridStore.Write(grid, rowId, screenNumber, grid.Id);
        }

        public SurveillanceWindowPosition GetWindowPosition(int screenNumber)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select window_left, window_top, window_width, window_height from surveillance_window where screen_number = @p0", screenNumber))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                return new SurveillanceWindowPosition
                {
                    Left = Convert.ToDouble(reader["window_left"]),
                    Top = Convert.ToDouble(reader["window_top"]),
                    Width = Convert.ToDouble(reader["window_width"]),
                    Height = Convert.ToDouble(reader["window_height"])
                };
            }
        }

        public void SaveWindowPosition(int screenNumber, SurveillanceWindowPosition position)
        {
            using (var connection = Database.OpenConnection())
                SurveillanceGridStore.Execute(connection,
                    "insert or replace into surveillance_window (screen_number, window_left, window_top, window_width, window_height) values (@p0, @p1, @p2, @p3, @p4)",
                    screenNumber, position.Left, position.Top, position.Width, position.Height);
        }
    }
}
