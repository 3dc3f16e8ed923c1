using System;
using System.Collections.Generic;
using GUI.UiCore;
using JALTEVIK.BusinessLogic.Archive.ArchivePackBuilder;

namespace JALTEVIK.Controls.TabControl.TabCommandControls
{
    /// <summary>
    /// Выгрузка архива
    /// </summary>
    public interface IDownloadArhive
    {
        void Start(DownloadArhiveBase info);
        void Stop();
        bool IsLocalArchive { get; }
        event EventHandler OnFinishExport;
    }

    /// <summary>
    /// Параметры выгрузки: папка назначения
    /// </summary>
    public abstract class DownloadArhiveBase
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// Выгрузка интервала времени по выбранным узлам
    /// </summary>
    public class DownloadArhiveInfo : DownloadArhiveBase
    {
        public List<NodeViewData> Nodes { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool IsAvi { get; set; }
    }

    /// <summary>
    /// Выгрузка выбранных фрагментов по каналам
    /// </summary>
    public class DownloadArhiveInfoByFragment : DownloadArhiveBase
    {
        public List<int> IdChannels { get; set; }
        public ExportArchiveMode Mode { get; set; }
        public List<PackFragment> Fragments { get; set; }
    }
}
