/*
 * Wraps one stream for display, keeping the stream it was built with and taking its shown name
 * from MediaSourceContainer.GetStreamName for that stream's type.
 */
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Surveillance
{
    public class StreamViewModel : IStreamViewModel
    {
        public StreamViewModel(IStream stream)
        {
            StreamModel = stream;
        }

        public IStream StreamModel { get; private set; }

        public string Name
        {
            get { return MediaSourceContainer.GetStreamName(StreamModel.StreamType); }
        }
    }
}
