using System.Collections.Generic;
using System.Collections.ObjectModel;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic
{
    /// <summary>
    /// Раскладки наблюдения, общие для всех экранов: схемы сеток, сохранённые раскладки и
    /// номера открытых экранов
    /// </summary>
    public interface ISurveillanceGridManager
    {
        /// <summary>
        /// Схемы сеток по возрастанию числа ячеек
        /// </summary>
        IList<IGridScheme> GridSchemes { get; }

        ObservableCollection<ISurveillanceGrid> SavedGrids { get; }

        /// <summary>
        /// Раскладка сохранена (есть сохранённая с её Id)
        /// </summary>
        bool Contains(ISurveillanceGrid grid);

        /// <summary>
        /// Сохранить раскладку под новым именем; раскладка получает Id и имя сохранённой.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Имя пустое</exception>
        /// <exception cref="System.ArgumentException">Раскладка с таким именем уже есть</exception>
        ISurveillanceGrid SaveAs(ISurveillanceGrid grid, string name);

        /// <summary>
        /// Записать раскладку поверх сохранённой с тем же Id
        /// </summary>
        void Save(ISurveillanceGrid grid);

        /// <summary>
        /// Записать раскладку поверх сохранённой с тем же именем (замена при совпадении имён)
        /// </summary>
        void Rewrite(ISurveillanceGrid grid);

        void Remove(ISurveillanceGrid grid);

        /// <summary>
        /// Копия раскладки со своими ячейками
        /// </summary>
        ISurveillanceGrid Copy(ISurveillanceGrid grid);

        /// <summary>
        /// Занять наименьший свободный номер экрана (главное окно открывается первым и получает 0)
        /// </summary>
        int OpenScreen();

        void CloseScreen(int screenNumber);
    }
}
