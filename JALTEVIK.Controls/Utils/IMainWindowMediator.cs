using System;
using System.Collections.Generic;
using GUI.UiCore;
using JALTEVIK.Controls.TabControl.TabCommandControls;

namespace JALTEVIK.Controls.Utils
{
    /// <summary>
    /// Посредник между панелями главного окна плеера: дерево архива, видеопанель и панель времени.
    /// Номера ячеек начинаются с 1, кроме DropNodes, где ячейка считается с 0.
    /// </summary>
    public interface IMainWindowMediator
    {
        /// <summary>
        /// Поставить записи в ячейки: в указанную (с 0) или, при -1, сначала в свободные
        /// </summary>
        void DropNodes(List<NodeViewData> nodes, int cellNumber = -1);

        /// <summary>
        /// Открыть видео ячейки на время (и перейти к нему при needSetPosition)
        /// </summary>
        void AddFileVideo(int number, DateTime time, bool needSetPosition = false);

        /// <summary>
        /// Текущее время воспроизведения ячейки
        /// </summary>
        void SetTimeVideo(int number, DateTime time);

        /// <summary>
        /// Построить шкалу записей ячейки
        /// </summary>
        void BuildTimeLine(BuildingTimelineInformation info);

        void ClearTimeLine(int cellNumber);

        /// <summary>
        /// Выгрузить архив (с индикатором занятости до окончания выгрузки)
        /// </summary>
        void Export(DownloadArhiveBase info);
    }

    /// <summary>
    /// Панель главного окна, связанная с посредником
    /// </summary>
    public interface IMainWindowControl
    {
        IMainWindowMediator Mediator { get; set; }
        void DropNodes(List<NodeViewData> nodes, int cellNumber = -1);
        void SetTimeVideo(int number, DateTime time);
        void AddFileVideo(int number, DateTime time, bool needSetPosition = false);
    }
}
