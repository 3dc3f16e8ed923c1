using JALTEVIK.BusinessLogic.Archive.ArchivePackBuilder;

namespace GUI.Helpers
{
    /// <summary>
    /// Основа выгрузки архива: распорядитель выгрузки и сообщение об её окончании
    /// </summary>
    public abstract class ArchiveDowloadedBase
    {
        protected ArchiveDowloadedBase()
        {
            Director = new ArchivePackDirector();
            Director.Finished += (s, e) => RaiseFinishExport();
        }

        public ArchivePackDirector Director { get; private set; }

        /// <summary>
        /// Последняя начатая выгрузка — выгрузка фрагментов
        /// </summary>
        public bool IsDownloadFragement { get; set; }

        public void Stop()
        {
            Director.Stop();
        }

        protected abstract void RaiseFinishExport();
    }
}
