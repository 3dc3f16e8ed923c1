namespace JALTEVIK.Controls.Filter
{
    /// <summary>
    /// Где искать файлы архива
    /// </summary>
    public enum FindFileLocation
    {
        /// <summary>
        /// Локальный архив этого компьютера
        /// </summary>
        Local
    }
}
