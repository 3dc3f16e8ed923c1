namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Место на диске, общее для папок записи этого диска
    /// </summary>
    public class DriveSpace
    {
        /// <summary>
        /// Объём диска, байт
        /// </summary>
        public long TotalSpace { get; set; }

        /// <summary>
        /// Занятое место диска, байт
        /// </summary>
        public long UsedSpace { get; set; }

        /// <summary>
        /// Место, доступное под квоты новых папок, байт: свободное место диска за вычетом ещё
        /// не заполненной части квот папок этого диска
        /// </summary>
        public long FreeSpace { get; set; }

        public long FreeSpaceInGb
        {
            get { return FreeSpace / RecordFolderViewModel.BytesInGb; }
        }
    }
}
