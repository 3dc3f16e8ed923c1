/*
 * Declares an interface with no members for the download-archive view model.
 */
namespace JALTEVIK.ViewModels.Controls.DownloadArchive
{
    public interface IDownloadArchiveVm
    {
    }
}
