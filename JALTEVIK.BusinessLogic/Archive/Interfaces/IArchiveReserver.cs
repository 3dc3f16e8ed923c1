namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    public interface IArchiveReserver
    {
        /// <summary>
        /// Резервирует место под архив в папке записи
        /// </summary>
        void Reserve(IRecordFolder folder);
    }
}
