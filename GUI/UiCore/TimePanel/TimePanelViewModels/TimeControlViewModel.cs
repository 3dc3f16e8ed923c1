using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Charts;
using GalaSoft.MvvmLight;
using GUI.TimeControl.TimeScaleBuilder;

namespace GUI.UiCore.TimePanel.TimePanelViewModels
{
    /// <summary>
    /// Панель времени: по диаграмме на ячейку на общей оси суток и подписи оси по масштабу
    /// </summary>
    public class TimeControlViewModel : ObservableObject
    {
        /// <summary>
        /// Базовый день оси времени: все диаграммы показывают время суток на этом дне
        /// </summary>
        public static readonly DateTime InitialMinValue = new DateTime(2000, 1, 1);

        /// <summary>
        /// Конец оси времени: следующий день
        /// </summary>
        public static readonly DateTime InitialMaxValue = InitialMinValue.AddDays(1);

        public TimeControlViewModel()
        {
            ChartControlViewModels = Enumerable.Range(0, 4).Select(i => new ChartControlViewModel(i)).ToList();
            ScaleState = new TimeScaleHourState();
            Labels = new List<CustomAxisLabel>();
        }

        public IList<ChartControlViewModel> ChartControlViewModels { get; private set; }

        /// <summary>
        /// Длина оси в секундах: сутки
        /// </summary>
        public double WholeRange
        {
            get { return TimeSpan.FromDays(1).TotalSeconds; }
        }

        public TimeScaleStateBase ScaleState { get; private set; }

        public IEnumerable<CustomAxisLabel> Labels { get; private set; }

        public void SetMainPanel()
        {
            ChartControlViewModels.Last().IsMainPanel = true;
        }

        public void DrawLabels()
        {
            Labels = ScaleState.Times.Select(t => new CustomAxisLabel
            {
                Value = InitialMinValue + t,
                Content = t.ToString(@"hh\:mm")
            }).ToList();
            RaisePropertyChanged(() => Labels);
        }

        /// <summary>
        /// Масштаб подписей по видимому интервалу оси
        /// </summary>
        public void ChangeScale(TimeSpan visibleRange)
        {
            var state = (TimeScaleStateBase)TimeScaleStateBase.Select(ScaleState, visibleRange);
            if (state.GetType() == ScaleState.GetType())
                return;
            ScaleState = state;
            DrawLabels();
        }
    }
}
