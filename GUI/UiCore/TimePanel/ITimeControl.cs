using JALTEVIK.Controls.Utils;

namespace GUI.UiCore.TimePanel
{
    public interface ITimeControl : IMainWindowControl
    {
        IMainWindowMediator Mediator { get; set; }
        /// <summary>
        /// Asks every camera cell to rebuild its timeline.
        /// </summary>
        void RefreshBuildTimeLine(System.DateTime dateTime);

        /// <summary>
        /// Построить шкалу записей ячейки (номер ячейки с 1)
        /// </summary>
        void BuildTimeLine(BuildingTimelineInformation info);

        void ClearTimeLine(int cellNumber);
    }
}
