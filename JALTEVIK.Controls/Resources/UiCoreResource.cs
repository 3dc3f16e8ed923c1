/*
 * Supplies fixed Russian strings for archive export in the player panels, each returned by a
 * read-only static property.
 */
namespace JALTEVIK.Controls.Resources
{
    /// <summary>
    /// Строки панелей плеера
    /// </summary>
    public static class UiCoreResource
    {
        public static string ExportBusyIndicatorLocalArchiveTitle { get { return "Выгрузка локального архива..."; } }
        public static string ExportFolderDescription { get { return "Папка для выгрузки архива"; } }
        public static string ExportNothingSelected { get { return "Отметьте записи для выгрузки"; } }
    }
}
