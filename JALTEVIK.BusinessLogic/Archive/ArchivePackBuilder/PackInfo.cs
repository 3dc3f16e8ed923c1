using System;
using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive.ArchivePackBuilder
{
    /// <summary>
    /// Формат выгрузки фрагментов архива
    /// </summary>
    public enum ExportArchiveMode
    {
        Avi,
        Rva
    }

    /// <summary>
    /// Фрагмент архива канала для выгрузки
    /// </summary>
    public class PackFragment
    {
        public int ChannelId { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    /// <summary>
    /// Параметры выгрузки выбранных событий архива
    /// </summary>
    public class PackInfo
    {
        public List<IArchiveEvent> ArchiveEvents { get; set; }
        public string OutputDirectory { get; set; }

        /// <summary>
        /// Расширение файлов выгрузки: "avi" или "rva"
        /// </summary>
        public string OutputFormat { get; set; }

        /// <summary>
        /// true: не перезаписывать существующий файл, а создать файл с новым именем
        /// </summary>
        public bool CreateNewFileIfExist { get; set; }
    }

    /// <summary>
    /// Параметры выгрузки фрагментов архива по каналам
    /// </summary>
    public class PackInfoFragments
    {
        public List<int> IdChannels { get; set; }
        public ExportArchiveMode ExportArchiveMode { get; set; }
        public string OutputDirectory { get; set; }
        public bool CreateNewFileIfExist { get; set; }
        public List<PackFragment> PackFragments { get; set; }
    }
}
