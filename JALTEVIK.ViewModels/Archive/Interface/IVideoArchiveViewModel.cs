namespace JALTEVIK.ViewModels.Archive.Interface
{
    public interface IVideoArchiveViewModel
    {
    }
}
