namespace JALTEVIK.ViewModels.Archive.Interface
{
    public interface ISnapshotArchiveViewModel
    {
    }
}
