using JALTEVIK.IntegrationInterface.XmlSchemas.Alarm;
using JALTEVIK.IntegrationInterface.XmlSchemas.Video;

namespace JALTEVIK.IntegrationInterface
{
    /// <summary>
    /// Integration operations. Each method takes a request and a reply object, and returns that
    /// reply with its header and error code filled in. The session comes from
    /// HeaderRequest.Session, which a session initialization sets up. GetVideoFileStreaming uses
    /// message contracts, so its session and request Guids travel as SOAP headers and its errors
    /// come back in ErrorCode rather than HeaderResponseMessage. A client pages through
    /// GetVideoFile by passing each NextNumberSegment back as NumberSegment. StartStreaming returns
    /// the streaming endpoint address and port, or StreamingAdressNotFound (801) when none is
    /// configured.
    /// </summary>
    public interface IServiceIntegration
    {
        /// <summary>
        /// Получить список устройств
        /// </summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.PerimeterOut GetPerimeter(XmlSchemas.PerimeterIn documentIn, XmlSchemas.PerimeterOut documentOut);
      
        /// <summary>
        /// Запустить записи канала
        /// </summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.VideoRecordStartOut VideoRecordStart(XmlSchemas.VideoRecordStartIn documentIn,XmlSchemas.VideoRecordStartOut documentOut);

        /// <summary>
        /// Запрашивает адрес потоковой передачи видео для клиента.
        /// </summary>
        /// <param name="startStreamInfo">Параметр запроса, содержащий информацию о канале с его потоком трансляции которое необходимо получить.</param>
        /// <param name="channelStreamingStartOut">Выходящие параметры</param>
        /// <returns>Возвращает параметры, которые описывают адрес потоковой трансляции в формате RTSP для данного канала.
        /// В случае возникновения ошибки, возвращает ошибку.</returns>
        ChannelStreamingStartOut StartStreaming(ChannelStreamingStartIn startStreamInfo, ChannelStreamingStartOut channelStreamingStartOut);

        /// <summary>
        /// Установить PTZ камеру в точку пресета
        /// </summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.PtzPresetOut SetPtzPreset(XmlSchemas.PtzPresetIn documentIn, XmlSchemas.PtzPresetOut documentOut);

        /// <summary>
        /// Запустить шаблонный обход для PTZ камеры
        /// </summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.PtzTemplateBypassStartOut PtzTemplateBypassStart(JALTEVIK.IntegrationInterface.XmlSchemas.PtzTemplateBypassStartIn documentIn, XmlSchemas.PtzTemplateBypassStartOut documentOut);

        /// <summary>Остановить шаблонный обход для PTZ камеры</summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.PtzTemplateBypassStopOut PtzTemplateBypassStop(XmlSchemas.PtzTemplateBypassStopIn documentIn, XmlSchemas.PtzTemplateBypassStopOut documentOut);

        /// <summary>
        /// Запросить видеофайл записи тревоги
        /// </summary>
        /// <param name="videoFileIn">Входящие параметры</param>
        /// <param name="videoFileOut">Выходящие параметры</param>
        XmlSchemas.VideoFileOut GetVideoFile(XmlSchemas.VideoFileIn videoFileIn,XmlSchemas.VideoFileOut videoFileOut);

        /// <summary>
        /// Запросить видеофайл записи тревоги через HTTP поток
        /// </summary>
        /// <param name="videoFileStreamingIn">Входящие параметры</param>
        /// <param name="videoFileStreamingOut">Выходящие параметры</param>
        XmlSchemas.VideoFileStreamingOut GetVideoFileStreaming(XmlSchemas.VideoFileStreamingIn videoFileStreamingIn, XmlSchemas.VideoFileStreamingOut videoFileStreamingOut);
          
        /// <summary>
        /// Получить список правил тревог
        /// </summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.Alarm.AlarmRulesOut GetAlarmRules(XmlSchemas.Alarm.AlarmRulesIn documentIn, XmlSchemas.Alarm.AlarmRulesOut documentOut);

        /// <summary>
        /// Создать ивент и выполнить действия описанных в правиле тревоги
        /// </summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.Alarm.AlarmRuleExecuteOut AlarmRuleExecute(XmlSchemas.Alarm.AlarmRuleExecuteIn documentIn, XmlSchemas.Alarm.AlarmRuleExecuteOut documentOut);

        /// <summary>
        /// Проверить сущестсувание правила тревоги
        /// </summary>
        /// <param name="documentIn">Входящие параметры</param>
        /// <param name="documentOut">Выходящие параметры</param>
        XmlSchemas.Alarm.AlarmRuleCheckExistOut AlarmRuleCheckExist(XmlSchemas.Alarm.AlarmRuleCheckExistIn documentIn, XmlSchemas.Alarm.AlarmRuleCheckExistOut documentOut);
    }
}
