/*
 * Declares the download-archive page control view model as a class with no members.
 */
namespace JALTEVIK.ViewModels.Controls.DownloadArchive
{
    public class DownloadArchivePageControlVm : IDownloadArchivePageControlVm
    {
    }
}
