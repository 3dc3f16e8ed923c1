/*
 * Plain settable IRecordFolder; ArchiveSettings builds one with Path "default" and Id 0 as the
 * fallback default folder.
 */
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Папка записи архива
    /// </summary>
    public class RecordFolder : IRecordFolder
    {
        public int Id { get; set; }
        public string Path { get; set; }
        public long MaxSize { get; set; }
        public bool IsAccessible { get; set; }
    }
}
