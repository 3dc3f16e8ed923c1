/*
 * Declares the WCF service contract that WcfRegister hosts under the name "Integration" in
 * buffered transfer mode. Every operation takes one request document and returns one response
 * document, and the types for both come from the IntegrationInterface XML schema namespaces. The
 * operations cover sessions, the perimeter and its change subscription, video recording and files,
 * PTZ presets and template bypass, snapshots, and alarm rules.
 */
using System.ServiceModel;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Alarm;
using JALTEVIK.IntegrationInterface.XmlSchemas.Video;

namespace JALTEVIK.Integration
{
    [ServiceContract]
    public interface IIntegration
    {
        [OperationContract]
        SessionInitialiazationOut SessionInitialiazation(SessionInitialiazationIn document);

        [OperationContract]
        SessionKeepAliveOut SessionKeepAlive(SessionKeepAliveIn document);

        [OperationContract]
        SessionCloseOut SessionClose(SessionCloseIn document);
        
        [OperationContract]
        PerimeterOut GetPerimeter(PerimeterIn document);

        [OperationContract]
        SubscribePerimeterChangedOut SubscribePerimeterChanged(SubscribePerimeterChangedIn document);

        [OperationContract]
        UnsubscribePerimeterChangedOut UnsubscribePerimeterChanged(UnsubscribePerimeterChangedIn document);

        [OperationContract]
        VideoRecordStartOut VideoRecordStart(VideoRecordStartIn document);

        [OperationContract]
        VideoRecordStopOut VideoRecordStop(VideoRecordStopIn document);

        /// <summary>
        /// Buffered counterpart of IIntegrationVideoStreaming.GetVideoFile, which takes
        /// VideoFileStreamingIn and is hosted with TransferMode.Streamed instead.
        /// </summary>
        [OperationContract]
        VideoFileOut GetVideoFile(VideoFileIn document);

        [OperationContract]
        PtzPresetOut SetPtzPreset(PtzPresetIn document);

        [OperationContract]
        PtzTemplateBypassStartOut PtzTemplateBypassStart(PtzTemplateBypassStartIn document);

        [OperationContract]
        PtzTemplateBypassStopOut PtzTemplateBypassStop(PtzTemplateBypassStopIn document);

        [OperationContract]
        SnapshotDoOut SnapshotDo(SnapshotDoIn document);

        [OperationContract]
        SnapshotImageOut GetSnapshotImage(SnapshotImageIn document);

        [OperationContract]
        AlarmRulesOut GetAlarmRules(AlarmRulesIn document);

        [OperationContract]
        AlarmRuleExecuteOut AlarmRuleExecute(AlarmRuleExecuteIn document);

        [OperationContract]
        AlarmRuleCheckExistOut AlarmRuleCheckExist(AlarmRuleCheckExistIn document);

        /// <summary>
        /// Here the request and response types carry the Channel prefix instead of the operation's
        /// own name, and the parameter is not called document.
        /// </summary>
        [OperationContract]
        ChannelStreamingStartOut VideoStreamingStart(ChannelStreamingStartIn streamingStartIn);
    }
}
