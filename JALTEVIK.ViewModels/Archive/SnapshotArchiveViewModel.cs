using System.Windows.Forms;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    public class SnapshotArchiveViewModel : ISnapshotArchiveViewModel
    {
        /// <summary>
        /// Показывает окно выбора папки снимков; true, если папка выбрана
        /// </summary>
        public static bool CheckedFolderForSnapshot(FolderBrowserDialog dialog)
        {
            return dialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dialog.SelectedPath);
        }
    }
}
