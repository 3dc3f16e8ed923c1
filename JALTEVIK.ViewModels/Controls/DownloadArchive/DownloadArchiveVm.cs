/*
 * Declares the download-archive view model as a class with no members.
 */
namespace JALTEVIK.ViewModels.Controls.DownloadArchive
{
    public class DownloadArchiveVm : IDownloadArchiveVm
    {
    }
}
