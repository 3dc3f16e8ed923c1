/*
 * Connects the player's panels. Each panel registers under its type, and the mediator forwards
 * each call to the panel that handles it, skipping any panel that has not registered. Dropped tree
 * nodes go to the video panel, and a new file's time goes to both the video and time panels.
 * Timeline builds and clears go to the time panel only if it implements ITimeControl. Archive
 * export runs through one lazily created downloader: the busy indicator stays on from the start
 * until the finish notice, which is marshalled to the UI thread before the result message is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using GUI.Client.Helpers;
using GUI.Helpers;
using GUI.UiCore.TimePanel;
using JALTEVIK.Controls.TabControl.TabCommandControls;
using JALTEVIK.Controls.Utils;
using JALTEVIK.ViewModels.Controls.Utils;

namespace GUI.UiCore.Mediator
{
    /// <summary>
    /// Панели главного окна плеера
    /// </summary>
    public enum MainWindowControlTypes
    {
        NavigationPanel,
        TimePanel,
        VideoPanel
    }

    /// <summary>
    /// Посредник панелей плеера: записи из дерева идут в видеопанель, время ячеек и шкалы записей —
    /// в панель времени, переход по шкале — в видеопанель
    /// </summary>
    public class MainWindowMediator : IMainWindowMediator
    {
        /// <summary>
        /// Holds one panel per type; registering a type again replaces the earlier panel.
        /// </summary>
        private readonly Dictionary<MainWindowControlTypes, IMainWindowControl> _controls =
            new Dictionary<MainWindowControlTypes, IMainWindowControl>();
        private LocalArchiveDowloadedHelper _downloader;

        /// <summary>
        /// Индикатор занятости на время выгрузки архива
        /// </summary>
        public IBusyIndicatorViewModel BusyIndicator { get; set; }

        public void AddControl(MainWindowControlTypes type, IMainWindowControl control)
        {
            _controls[type] = control;
        }

        private IMainWindowControl Get(MainWindowControlTypes type)
        {
            IMainWindowControl control;
            // An absent type gives null, and every caller guards that with ?. so the call is
            // dropped.
            return _controls.TryGetValue(type, out control) ? control : null;
        }

        public void DropNodes(List<NodeViewData> nodes, int cellNumber = -1)
        {
            Get(MainWindowControlTypes.VideoPanel)?.DropNodes(nodes, cellNumber);
        }

        public void AddFileVideo(int number, DateTime time, bool needSetPosition = false)
        {
            Get(MainWindowControlTypes.VideoPanel)?.AddFileVideo(number, time, needSetPosition);
            // The video panel receives the file first, then the time panel gets the same
            // arguments.
            Get(MainWindowControlTypes.TimePanel)?.AddFileVideo(number, time, needSetPosition);
        }

        public void SetTimeVideo(int number, DateTime time)
        {
            Get(MainWindowControlTypes.TimePanel)?.SetTimeVideo(number, time);
        }

        /// <summary>
        /// If the time panel is missing or does not implement ITimeControl, nothing is drawn.
        /// </summary>
        public void BuildTimeLine(BuildingTimelineInformation info)
        {
            (Get(MainWindowControlTypes.TimePanel) as ITimeControl)?.BuildTimeLine(info);
        }

        public void ClearTimeLine(int cellNumber)
        {
            (Get(MainWindowControlTypes.TimePanel) as ITimeControl)?.ClearTimeLine(cellNumber);
        }

        public void Export(DownloadArhiveBase info)
        {
            // The downloader and its finish subscription are created once and reused for every
            // later export, so the handler is attached only once.
            if (_downloader == null)
            {
                _downloader = new LocalArchiveDowloadedHelper();
                _downloader.Initialization(IoCServiceHelper.SystemPerimeter, IoCServiceHelper.ArchiveController);
                // The finish event may be raised off the UI thread; CheckBeginInvokeOnUI runs
                // FinishExport on the dispatcher, which Starter initializes at startup.
                _downloader.OnFinishExport += (s, e) => DispatcherHelper.CheckBeginInvokeOnUI(FinishExport);
            }
            SetBusy(true);
            try
            {
                _downloader.Start(info);
            }
            catch
            {
                // Turns the indicator off before the exception propagates, so a failed start does
                // not leave it on.
                SetBusy(false);
                throw;
            }
        }

        private void FinishExport()
        {
            SetBusy(false);
            var director = _downloader.Director;
            // Example: three packed files and one error give "Выгружено файлов: 3", then a line
            // "Ошибки:", then the error message on its own line.
            var text = string.Format("Выгружено файлов: {0}", director.PackedFiles.Count);
            if (director.Errors.Count > 0)
                text += Environment.NewLine + "Ошибки:" + Environment.NewLine
                        + string.Join(Environment.NewLine, director.Errors.Select(e => e.Message));
            // The caption is the busy indicator's title, or empty when no indicator is set.
            MessageBox.Show(text, BusyIndicator == null ? "" : BusyIndicator.Title);
        }

        private void SetBusy(bool isBusy)
        {
            // Without an indicator, changes to the busy state are ignored.
            if (BusyIndicator != null)
                BusyIndicator.IsBusy = isBusy;
        }
    }
}
