/*
 * Declares the download-archive fragments view model as a class with no members.
 */
namespace JALTEVIK.ViewModels.Controls.DownloadArchive
{
    public class DownloadArchiveFragmentsVm : IDownloadArchiveFragmentsVm
    {
    }
}
