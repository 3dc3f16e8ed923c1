using System.Windows.Forms;

namespace SelleNix.Helpers
{
    /// <summary>
    /// Выбор папки в окне FolderBrowserDialog
    /// </summary>
    public static class FolderBrowserDialogHelper
    {
        /// <summary>
        /// Показывает окно выбора папки записи; true, если папка выбрана
        /// </summary>
        public static bool CheckedFolderForRecording(FolderBrowserDialog dialog)
        {
            return dialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dialog.SelectedPath);
        }
    }
}
