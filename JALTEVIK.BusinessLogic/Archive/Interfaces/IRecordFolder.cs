namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Папка записи архива
    /// </summary>
    public interface IRecordFolder
    {
        int Id { get; set; }
        string Path { get; set; }

        /// <summary>
        /// Квота папки в байтах
        /// </summary>
        long MaxSize { get; set; }

        bool IsAccessible { get; set; }
    }
}
