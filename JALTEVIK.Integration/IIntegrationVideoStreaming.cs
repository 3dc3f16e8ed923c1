/*
 * Separate WCF contract for fetching video files, registered as IntegrationVideoStreaming with
 * TransferMode.Streamed, so the response is streamed rather than buffered whole.
 */
using System.ServiceModel;
using JALTEVIK.IntegrationInterface.XmlSchemas;

namespace JALTEVIK.Integration
{
    [ServiceContract]
    public interface IIntegrationVideoStreaming
    {
        [OperationContract]
        VideoFileStreamingOut GetVideoFile(VideoFileStreamingIn documentStreamingIn);
    }
}
