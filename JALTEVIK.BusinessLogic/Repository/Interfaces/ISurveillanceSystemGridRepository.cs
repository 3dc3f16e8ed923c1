using JALTEVIK.BusinessLogic.Repository;

namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    /// <summary>
    /// Текущие раскладки экранов наблюдения (главное окно - экран 0) и положение их окон,
    /// восстанавливаемые при следующем открытии
    /// </summary>
    public interface ISurveillanceSystemGridRepository
    {
        /// <summary>
        /// Текущая раскладка экрана или null, если она не сохранялась
        /// </summary>
        ISurveillanceGrid GetGrid(int screenNumber);

        void SaveGrid(int screenNumber, ISurveillanceGrid grid);

        /// <summary>
        /// Положение окна экрана или null, если оно не сохранялось
        /// </summary>
        SurveillanceWindowPosition GetWindowPosition(int screenNumber);

        void SaveWindowPosition(int screenNumber, SurveillanceWindowPosition position);
    }
}
