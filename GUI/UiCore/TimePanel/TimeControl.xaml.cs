/*
 * Hosts one DevExpress chart per cell as a timeline panel. On load it collects the generated
 * charts, treats the last one as the main chart whose X-axis labels follow the view model, and
 * forwards series changes from each chart view model into its chart. Mediator calls number cells
 * from 1 and map them to view models indexed from 0, where they build, clear or move the video
 * indicator. While a cell plays video, clicking seeks to the clicked time and zooming keeps the
 * indicator in view. Hovering shows the time under the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using GUI.TimeControl.DataServices;
using GUI.UiCore.TimePanel.TimePanelViewModels;
using GUI.Client;
using JALTEVIK.Controls.Utils;
using JALTEVIK.Utils.VisualHelpers;

namespace GUI.UiCore.TimePanel
{
    public partial class TimeControl : ITimeControl
    {
        #region Fields
        private IMainWindowMediator _mediator;

        private TimeControlViewModel _timeControlViewModel;
        private ChartControl _mainChartControl;
        private XYDiagram2D _mainDiagram;
        /// <summary>
        /// Reused on every mouse move to place the time popup at the cursor's screen position.
        /// </summary>
        private Rect popupRect = new Rect(0, 0, 0, 0);
        /// <summary>
        /// Filled in TimeControl_OnLoaded in the order of ChartControlViewModels.
        /// chartVm_TimePeriodsChanged indexes it by CellNumber, so each position must equal its
        /// cell number.
        /// </summary>
        private List<ChartControl> chartControls;
        #endregion

        #region Ctor

        public TimeControl()
        {
            InitializeComponent();
            _timeControlViewModel = new TimeControlViewModel();
            chartControls = new List<ChartControl>();
            DataContext = _timeControlViewModel;
        }


        private void InitializeMainChart()
        {
            _timeControlViewModel.SetMainPanel();

            _timeControlViewModel.PropertyChanged +=_timeControlViewModel_PropertyChanged;

            // Needs chartControls already filled, which TimeControl_OnLoaded does before calling
            // this method. The last chart becomes the main chart.
            _mainChartControl = chartControls.Last();

            _mainChartControl.Height = 75;
            _mainChartControl.Padding = new Thickness(26, 4, 2, 0);
            _mainChartControl.Legend.Margin = new Thickness(0, 0, -17, 35);

            _mainDiagram = (XYDiagram2D)_mainChartControl.Diagram;

        }

        void _timeControlViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Labels")
            {
                // The whole custom label set is replaced, not merged, each time the view model
                // reports new Labels.
                _mainDiagram.AxisX.CustomLabels.Clear(); 
                _mainDiagram.AxisX.CustomLabels.AddRange(_timeControlViewModel.Labels); 
            }
        }
        #endregion

        #region Ui behavior


        private void Chart_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var chart = (ChartControl)sender;
            var chartVm = chart.DataContext as ChartControlViewModel;

            if (chartVm.IsPlayingVideo == false)
                return;

            var point = e.GetPosition(chart);
            var diagram = (XYDiagram2D)chart.Diagram;
            DiagramCoordinates diagramCoordinates = diagram.PointToDiagram(point);

            if (diagramCoordinates.AxisX == null)
                return;

            // View model CellNumber counts from 0 while mediator cell numbers count from 1, hence
            // the +1.
            Mediator.AddFileVideo(chartVm.CellNumber + 1, diagramCoordinates.DateTimeArgument, true);
        }

        private void Diagram_OnZoom(object sender, XYDiagram2DZoomEventArgs e)
        {
            var diagram = (XYDiagram2D)sender;
            var chartVm = diagram.DataContext as ChartControlViewModel;

            // The labels of the main chart follow its visible interval.
            if (diagram == _mainDiagram && e.NewXRange != null)
                _timeControlViewModel.ChangeScale((DateTime)e.NewXRange.MaxValue - (DateTime)e.NewXRange.MinValue);

            if (chartVm.IsPlayingVideo == false)
                return;

            // The first constant line in front of the axis serves as the indicator, and its
            // seconds since midnight divided by WholeRange give the scroll fraction. For example,
            // 06:00 is 21600 s, which with a WholeRange of 86400 scrolls to 0.25.
            double relative = GetSecondsOfDay(Convert.ToDateTime(diagram.AxisX.ConstantLinesInFront[0].Value)) / _timeControlViewModel.WholeRange;
            diagram.ScrollAxisXTo(relative);
        }


        private void TimeControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            ContentPresenter chartContainer;

            foreach (var chartVm in _timeControlViewModel.ChartControlViewModels)
            {
                // Containers are looked up by CellNumber, so the items must already be generated
                // and their order must match the cell numbers.
                chartContainer = IcCharts.ItemContainerGenerator.ContainerFromIndex(chartVm.CellNumber) as ContentPresenter;
                chartControls.Add(chartContainer.FindVisualChild<ChartControl>());
                chartVm.TimePeriodsChanged += chartVm_TimePeriodsChanged;
            }

            // This call must follow the loop because the main chart is the last entry of
            // chartControls. DrawLabels runs after the Labels handler is attached there, so its
            // changes reach the main axis.
            InitializeMainChart();
            _timeControlViewModel.DrawLabels();
        }

        private void chartVm_TimePeriodsChanged(object sender, ChartControlEventArgs e)
        {
            var chartVm = (ChartControlViewModel) sender;
            var chart = chartControls[chartVm.CellNumber];

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                chart.Diagram.Series.Add(e.LineSeries);

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                var countSeries = chart.Diagram.Series.Count;
                if (countSeries > 1)
                {
                    // Walking down from the end keeps the indices valid and stops before 0, so the
                    // first series stays. With four series it removes 3, 2 and 1.
                    for (int i = countSeries - 1; i > 0; i--)
                    {
                        chart.Diagram.Series.RemoveAt(i);
                    }
                }

            }
        }
        private void Chart_OnMouseMove(object sender, MouseEventArgs e)
        {
            var chart = (ChartControl) sender;
            Point pointRelativeChart = e.GetPosition(chart);
            Point pointScreen = chart.PointToScreen(pointRelativeChart);

            popupRect.X = pointScreen.X;
            popupRect.Y = pointScreen.Y;

            var diagram = (XYDiagram2D)chart.Diagram;
            DiagramCoordinates diagramCoordinates = diagram.PointToDiagram(pointRelativeChart);

            // With no X-axis value under the cursor, the popup is hidden rather than left showing
            // an old time.
            if (diagramCoordinates.AxisX == null)
            {
                CurrentTimePopup.IsOpen = false;
                return;
            }

            CurrentTimePopup.IsOpen = true;
            CurrentTimePopup.PlacementRectangle = popupRect;
            // HH gives a 24-hour clock, e.g. 14:05:09.
            CurrentTimeTextBlock.Text = diagramCoordinates.DateTimeArgument.ToString("HH:mm:ss");
        }

        private void Chart_OnMouseLeave(object sender, MouseEventArgs e)
        {
            CurrentTimePopup.IsOpen = false;
        }

        #endregion

        #region Helpers
        private double GetSecondsOfDay(DateTime date)
        {
            return date.TimeOfDay.TotalSeconds;
        }

        #endregion

        #region Mediator methods

        public IMainWindowMediator Mediator
        {
            get { return _mediator; }
            set { _mediator = value; }
        }
        public void BuildTimeLine(BuildingTimelineInformation info)
        {
            if (info == null) return;
            // Cell numbers count from 1, and a null info is ignored.
            var vmInfo = _timeControlViewModel.ChartControlViewModels[info.CellNumber - 1];
            vmInfo.BuildTimeLine(info);
        }

        public void AddFileVideo(int number, DateTime time)
        {
            var vmInfo = _timeControlViewModel.ChartControlViewModels[number - 1];
            // Only time.TimeOfDay is passed along with InitialMinValue, so the date part of time
            // never reaches the indicator. Setting IsPlayingVideo then enables seeking on click
            // and indicator scrolling on zoom.
            vmInfo.IndicatorTime = Client.DateTimeHelper.DateAddTime(TimeControlViewModel.InitialMinValue,
                                                                     time.TimeOfDay);
            vmInfo.IsPlayingVideo = true;
        }

        public void SetTimeVideo(int number, DateTime time)
        {
            var vmInfo = _timeControlViewModel.ChartControlViewModels[number - 1];
            // Outside playback the new time is dropped and the indicator stays where it was.
            if (vmInfo.IsPlayingVideo)
            {
                vmInfo.IndicatorTime = Client.DateTimeHelper.DateAddTime(TimeControlViewModel.InitialMinValue,
                                                                     time.TimeOfDay);
            }
        }

        public void SetChannel(int number, bool has)
        {
            
        }

        public void ClearTimeLine(int cellNumber)
        {
            // Resets playback, time periods and stored build information for the cell, which is
            // numbered from 1.
            var vmInfo = _timeControlViewModel.ChartControlViewModels[cellNumber - 1];
            vmInfo.IsPlayingVideo = false;
            vmInfo.ClearTimePeriods();
            vmInfo.BuildingTimelineInformation = null;
        }


        public void DropNodes(List<NodeViewData> nodes, int cellNumber = -1)
        {
        }

        public void AddFileVideo(int number, DateTime time, bool needSetPosition = false)
        {
            AddFileVideo(number, time);
        }

        #endregion

        public void RefreshBuildTimeLine(DateTime dateTime)
        {
            // Each cell's chart view model is asked to rebuild its own timeline.
            foreach (var chartVm in _timeControlViewModel.ChartControlViewModels)
            {
                chartVm.RefreshBuildTimeLine();
            }
        }
    }
}
