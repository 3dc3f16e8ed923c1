using System;
using System.Collections.Specialized;
using DevExpress.Xpf.Charts;
using GalaSoft.MvvmLight;
using GUI.TimeControl.DataServices;
using JALTEVIK.Controls.Utils;

namespace GUI.UiCore.TimePanel.TimePanelViewModels
{
    /// <summary>
    /// Изменение рядов диаграммы: добавлен ряд периода (Add) или ряды периодов убраны (Reset)
    /// </summary>
    public class ChartControlEventArgs : EventArgs
    {
        public ChartControlEventArgs(NotifyCollectionChangedAction action, Series lineSeries)
        {
            Action = action;
            LineSeries = lineSeries;
        }

        public NotifyCollectionChangedAction Action { get; private set; }
        public Series LineSeries { get; private set; }
    }

    /// <summary>
    /// Шкала записей одной ячейки: периоды записей на базовом дне и указатель воспроизведения
    /// </summary>
    public class ChartControlViewModel : ObservableObject
    {
        private DateTime _indicatorTime = TimeControlViewModel.InitialMinValue;

        public ChartControlViewModel(int cellNumber)
        {
            CellNumber = cellNumber;
        }

        public event EventHandler<ChartControlEventArgs> TimePeriodsChanged;

        /// <summary>
        /// Номер ячейки с 0 — индекс диаграммы в панели
        /// </summary>
        public int CellNumber { get; private set; }

        /// <summary>
        /// Последняя диаграмма панели несёт подписи оси времени
        /// </summary>
        public bool IsMainPanel { get; set; }

        public bool IsPlayingVideo { get; set; }

        public DateTime IndicatorTime
        {
            get { return _indicatorTime; }
            set { Set(ref _indicatorTime, value); }
        }

        public BuildingTimelineInformation BuildingTimelineInformation { get; set; }

        /// <summary>
        /// Нарисовать периоды записей ячейки; ячейка воспроизводит их
        /// </summary>
        public void BuildTimeLine(BuildingTimelineInformation info)
        {
            ClearTimePeriods();
            BuildingTimelineInformation = info;
            foreach (var period in info.Periods)
            {
                var start = period.Start < info.Date ? info.Date : period.Start;
                var end = period.End > info.Date.AddDays(1) ? info.Date.AddDays(1) : period.End;
                if (end <= start)
                    continue;
                var series = new LineSeries2D { ArgumentScaleType = ScaleType.DateTime };
                series.Points.Add(new SeriesPoint(TimeControlViewModel.InitialMinValue + (start - info.Date), 1));
                series.Points.Add(new SeriesPoint(TimeControlViewModel.InitialMinValue + (end - info.Date), 1));
                TimePeriodsChanged?.Invoke(this, new ChartControlEventArgs(NotifyCollectionChangedAction.Add, series));
            }
            IsPlayingVideo = true;
        }

        public void ClearTimePeriods()
        {
            TimePeriodsChanged?.Invoke(this, new ChartControlEventArgs(NotifyCollectionChangedAction.Reset, null));
        }

        /// <summary>
        /// Перечитать периоды записей канала ячейки из архива
        /// </summary>
        public void RefreshBuildTimeLine()
        {
            if (BuildingTimelineInformation != null)
                BuildTimeLine(TimeLineDataService.Refresh(BuildingTimelineInformation));
        }
    }
}
