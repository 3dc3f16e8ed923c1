using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum
{
    /// <summary>
    /// Ошибка 
    /// </summary>
    [DataContract]
    public enum MessageError
    {
        //! Нет ошибок
        [EnumMember]
        NotError = 0,
        //! Ошибка авторизации
        [EnumMember]
        ErrorAutorization = 101,
        //! Ссессия не существует
        [EnumMember]
        ErrorSessionNotExist = 103,
        //! Периметр не найден 
        [EnumMember]
        PerimeterNotFounded = 200,
        //! Периметр обнаружил новое device
        [EnumMember]
        PerimeterSubscribe = 201,
        //! Периметр обнаружил удаление device
        [EnumMember]
        PerimeterSubscribeNotExist = 202,
        //! device был удален
        [EnumMember]
        PerimeterDeviceIsDeleted = 300,
        //! device пытается удалиться 
        [EnumMember]
        PerimeterDeviceIsDeleting = 301,
        //! device подключается
        [EnumMember]
        PerimeterDeviceIsConnecting = 302,
        //! device в состоянии ошибки
        [EnumMember]
        PerimeterDeviceIsError = 303,
        //! Один из каналов device в состоянии ошибки
        [EnumMember]
        PerimeterChannelIsError = 304,
        //! Один из потоков channel в состоянии ошибки
        [EnumMember]
        PerimeterChannelStreamIsError = 305,
        //! устройство не найдено
        [EnumMember]
        DeviceNotFound=306,
        //! Канал не найден
        [EnumMember]
        ChannelNotFound=307,
        //! Не найден поток
        [EnumMember]
        StreamNotFound=308,
        //!  Записать архив device не получилось для неопределенных причин
        [EnumMember]
        ArhiveRecordingStartIsError = 400,
        //! архив device в состояние ошибки запись
        [EnumMember]
        ArhiveRecordingIsError = 401,
        //! Ошибка в канале device  при записи
        [EnumMember]
        ArhiveChannelIsError = 402,
        //! Ошибка досупа к каналу device  при записи 
        [EnumMember]
        ArhiveChannelNotAccess = 403,
        //! Искомый файл  не найден при записи
        [EnumMember]
        ArhiveNotFindFile = 404,
        //! Пакет описывающий архив не готов при записи
        [EnumMember]
        ArchivePacketNotReady = 405,
        //! Камера не поддерживает PTZ
        [EnumMember]
        PtzNotSupport = 501,
        //! Не существует PTZ Preset
        [EnumMember]
        PtzNotExistPreset = 502,
        //! Не существует PTZ templateBypass
        [EnumMember]
        PtzNotExistTemplateBypass = 503,
        //! Ошибка выполнения команды
        [EnumMember]
        PtzCommandError = 505,
        // Ошибка формирования снэпшота
        [EnumMember]
        SnapshotsDoError = 601,
        // Указанный номер канала для записи не существует
        [EnumMember]
        SnapshotsArchiveChannelNumberNotExist = 602,
        // К указанный номер канала для записи недоступен
        [EnumMember]
        SnapshotsArchiveChannelNumberNotAccess = 603,
        // Снэпшот не найден
        [EnumMember]
        SnapshotNotExist = 604,
        // Ошибка чтения или формирования правил тревоги
        [EnumMember]
        AlarmRulesError = 701,
        // Для проверки существования указано несуществующее правило
        [EnumMember]
        AlarmRulesNotExist = 702,
        /// <summary>
        /// Отсутствует RTSP адрес соединения
        /// </summary>
        [EnumMember]
        StreamingAdressNotFound = 801,
        //!неопределенная ошибка
        [EnumMember]
        ErrorUnknown = 1000
    }
}
