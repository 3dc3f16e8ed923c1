/*
 * Declares an interface with no members for the download-archive page control view model.
 */
namespace JALTEVIK.ViewModels.Controls.DownloadArchive
{
    public interface IDownloadArchivePageControlVm
    {
    }
}
