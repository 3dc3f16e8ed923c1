using System.Collections.Generic;

namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    /// <summary>
    /// Раскладка наблюдения: имя, схема сетки и ячейки с каналами
    /// </summary>
    public interface ISurveillanceGrid
    {
        /// <summary>
        /// Id сохранённой раскладки; 0 у несохранённой
        /// </summary>
        long Id { get; set; }

        string Name { get; set; }

        IGridScheme GridScheme { get; set; }

        IList<ISurveillanceCell> Cells { get; }
    }
}
