/*
 * Fills MessageHolder with every response text the integration returns. Success texts are
 * registered per reply type, and ActionHelper and IntegrationHelper read them by the reply's
 * runtime type; error texts are registered per MessageError code and read back when an
 * IntegrationBaseException or a session check reports that code. It must run before any request is
 * answered, which Starter.Start does first thing after initialising the dispatcher. Calling it
 * again overwrites an entry only if SetValue in the base holder replaces existing keys.
 */
using JALTEVIK.Integration.Helpers;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Alarm;

namespace JALTEVIK.Integration
{
    public class MessageRegister
    {
        #region Public Method

        public static void FillMessageHolder()
        {
            // These calls register success texts keyed by reply type; a new reply type returned
            // through ActionHelper needs an entry here for its NotError text.
            MessageHolder.Instance.AddMessage(typeof(SessionInitialiazationOut),
                                              Resource.MessageSessionInitialiazation_Success);
            MessageHolder.Instance.AddMessage(typeof(SessionCloseOut),
                                              Resource.MessageSessionClose_Success);
            MessageHolder.Instance.AddMessage(typeof(SessionKeepAliveOut),
                                              Resource.MessageSessionKeepAlive_Success);
            // PerimeterOut deliberately has an empty success text, so a successful perimeter reply
            // carries NotError with no information.
            MessageHolder.Instance.AddMessage(typeof(PerimeterOut), string.Empty);
            MessageHolder.Instance.AddMessage(typeof(VideoRecordStartOut),
                                              Resource.MessageVideoRecordStart_Success);
            MessageHolder.Instance.AddMessage(typeof(VideoRecordStopOut),
                                              Resource.MessageVideoRecordStop_Success);
            // VideoFileOut and, below, VideoFileStreamingOut share the same success resource.
            MessageHolder.Instance.AddMessage(typeof(VideoFileOut),
                                              Resource.MessageGetVideoFile_Success);
            MessageHolder.Instance.AddMessage(typeof(VideoFileStreamingOut),
                                              Resource.MessageGetVideoFile_Success);
            MessageHolder.Instance.AddMessage(typeof(AlarmRuleCheckExistOut),
                                              Resource.MessageSessionAlarmRuleCheckExist_Success);
            MessageHolder.Instance.AddMessage(typeof(AlarmRuleExecuteOut),
                                              Resource.MessageSessionAlarmRuleExecute_Success);

            // From here the texts are keyed by MessageEnum.MessageError code; they are what
            // GetMessage(int) returns for an IntegrationBaseException code and GetMessage(Enum)
            // returns for a session check.
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.ErrorUnknown,
                                              Resource.MessageError_ErrorUnknown);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.ErrorAutorization,
                                              Resource.MessageError_ErrorAutorization);
            // CheckSession reports this text whenever a request names a Guid that has no live
            // session.
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.ErrorSessionNotExist,
                                              Resource.MessageError_ErrorSessionNotExist);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PerimeterNotFounded,
                                              Resource.MessageError_PerimeterNotFounded);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PerimeterDeviceIsDeleted,
                                              Resource.MessageError_PerimeterDeviceIsDeleted);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PerimeterDeviceIsDeleting,
                                              Resource.MessageError_PerimeterDeviceIsDeleting);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PerimeterDeviceIsConnecting,
                                              Resource.MessageError_PerimeterDeviceIsConnecting);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PerimeterDeviceIsError,
                                              Resource.MessageError_PerimeterDeviceIsError);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PerimeterChannelIsError,
                                              Resource.MessageError_PerimeterChannelIsError);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PtzNotSupport,
                                              Resource.MessageError_PtzNotSupport);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.PtzCommandError,
                                              Resource.MessageError_PtzCommandError);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.ArhiveNotFindFile,
                                              Resource.MessageError_ArhiveNotFindFile);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.ArhiveChannelNotAccess,
                                              Resource.MessageError_ArhiveChannelNotAccess);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.ArchivePacketNotReady,
                                              Resource.MessageError_ArchivePacketNotReady);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.AlarmRulesError,
                                              Resource.MessageError_AlarmRulesError);
            MessageHolder.Instance.AddMessage(MessageEnum.MessageError.AlarmRulesNotExist,
                                              Resource.MessageError_AlarmRulesNotExist);
            
        } 

        #endregion
    }
}
