/*
 * Declares an interface with no members for the download-archive fragments view model.
 */
namespace JALTEVIK.ViewModels.Controls.DownloadArchive
{
    public interface IDownloadArchiveFragmentsVm
    {
    }
}
