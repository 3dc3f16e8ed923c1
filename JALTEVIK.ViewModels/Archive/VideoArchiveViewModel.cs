using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    public class VideoArchiveViewModel : IVideoArchiveViewModel
    {
    }
}
