/*
 * Implements the integration service as a thin facade. Each operation passes its input and output
 * documents unchanged to one of five implementation objects and returns that object's result. The
 * implementations are created together with the facade, so all calls through one facade instance
 * share them. Some methods are mapped to implementation methods with different names.
 */
using JALTEVIK.IntegrationInterface;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Alarm;
using JALTEVIK.IntegrationInterface.XmlSchemas.Video;
using JALTEVIK.IntegrationSupport.Implementation;

namespace JALTEVIK.IntegrationSupport
{
    /// <summary>
    /// Операции интеграции; каждая передаётся своему классу реализации
    /// </summary>
    public class ServiceIntegration : IServiceIntegration
    {
        /// <summary>
        /// The perimeter, PTZ, alarm-rule, archive and streaming implementations are built eagerly,
        /// once per facade instance.
        /// </summary>
        private readonly PerimeterImp _perimeterImp = new PerimeterImp();
        private readonly PtzImp _ptzImp = new PtzImp();
        private readonly AlarmRulesImp _alarmRulesImp = new AlarmRulesImp();
        /// <summary>
        /// The same archive object serves recording start, stop and both file downloads; its
        /// recording holder comes from RecordingHolder.Instance, not from this facade.
        /// </summary>
        private readonly ArchiveImp _archiveImp = new ArchiveImp();
        private readonly StreamingImp _streamingImp = new StreamingImp();

        public PerimeterOut GetPerimeter(PerimeterIn documentIn, PerimeterOut documentOut)
        {
            return _perimeterImp.GetPerimeter(documentIn, documentOut);
        }

        public VideoRecordStartOut VideoRecordStart(VideoRecordStartIn documentIn, VideoRecordStartOut documentOut)
        {
            // The reply carries the recording start time from the archive event; failures surface
            // as the archive layer's exceptions.
            return _archiveImp.VideoRecordStart(documentIn, documentOut);
        }

        /// <summary>
        /// Остановить запись канала, начатую VideoRecordStart
        /// </summary>
        public VideoRecordStopOut VideoRecordStop(VideoRecordStopIn documentIn, VideoRecordStopOut documentOut)
        {
            return _archiveImp.VideoRecordStop(documentIn, documentOut);
        }

        public ChannelStreamingStartOut StartStreaming(ChannelStreamingStartIn startStreamInfo, ChannelStreamingStartOut channelStreamingStartOut)
        {
            // Passes the request on under different parameter names; the reply's port falls back
            // to 554 when the link has none.
            return _streamingImp.StartStreaming(startStreamInfo, channelStreamingStartOut);
        }

        public PtzPresetOut SetPtzPreset(PtzPresetIn documentIn, PtzPresetOut documentOut)
        {
            // SetPtzPreset maps to PtzImp.SetPreset, and PtzTemplateBypassStart to
            // TemplateBypassStart.
            return _ptzImp.SetPreset(documentIn, documentOut);
        }

        public PtzTemplateBypassStartOut PtzTemplateBypassStart(PtzTemplateBypassStartIn documentIn, PtzTemplateBypassStartOut documentOut)
        {
            return _ptzImp.TemplateBypassStart(documentIn, documentOut);
        }

        public PtzTemplateBypassStopOut PtzTemplateBypassStop(PtzTemplateBypassStopIn documentIn, PtzTemplateBypassStopOut documentOut)
        {
            return _ptzImp.PtzTemplateBypassStop(documentIn, documentOut);
        }

        public VideoFileOut GetVideoFile(VideoFileIn videoFileIn, VideoFileOut videoFileOut)
        {
            // Returns one 256 KiB segment per call; the client repeats with NextNumberSegment
            // while HasNextSegment is true.
            return _archiveImp.GetVideoFile(videoFileIn, videoFileOut);
        }

        public VideoFileStreamingOut GetVideoFileStreaming(VideoFileStreamingIn videoFileStreamingIn, VideoFileStreamingOut videoFileStreamingOut)
        {
            // Returns an open stream over a temporary copy of the whole finished recording.
            return _archiveImp.GetVideoFileStreaming(videoFileStreamingIn, videoFileStreamingOut);
        }

        public AlarmRulesOut GetAlarmRules(AlarmRulesIn documentIn, AlarmRulesOut documentOut)
        {
            return _alarmRulesImp.GetAlarmRules(documentIn, documentOut);
        }

        public AlarmRuleExecuteOut AlarmRuleExecute(AlarmRuleExecuteIn documentIn, AlarmRuleExecuteOut documentOut)
        {
            return _alarmRulesImp.AlarmRuleExecute(documentIn, documentOut);
        }

        public AlarmRuleCheckExistOut AlarmRuleCheckExist(AlarmRuleCheckExistIn documentIn, AlarmRuleCheckExistOut documentOut)
        {
            return _alarmRulesImp.AlarmRuleCheckExist(documentIn, documentOut);
        }
    }
}
