namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    /// <summary>
    /// Схема сетки наблюдения: число строк и столбцов
    /// </summary>
    public interface IGridScheme
    {
        long Id { get; }
        string Name { get; }
        int Rows { get; }
        int Columns { get; }

        /// <summary>
        /// Число ячеек схемы
        /// </summary>
        int CellCount { get; }
    }
}
