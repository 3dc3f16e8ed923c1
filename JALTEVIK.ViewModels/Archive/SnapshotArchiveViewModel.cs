using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    public class SnapshotArchiveViewModel : ISnapshotArchiveViewModel
    {
    }
}
