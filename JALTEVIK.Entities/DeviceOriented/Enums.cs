namespace JALTEVIK.Entities.DeviceOriented
{
    /// <summary>
    /// Состояние устройства
    /// </summary>
    public enum DeviceStatuses
    {
        Connecting,
        Connected,
        Disconnecting,
        Disconnected,
        Blocked
    }

    /// <summary>
    /// Состояние канала
    /// </summary>
    public enum ChannelStatuses
    {
        ON,
        OFF,
        MOTION_DETECT,
        Blocked
    }

    /// <summary>
    /// Поток канала: основной и дополнительные
    /// </summary>
    public enum StreamTypes
    {
        FirstStream,
        SecondStream,
        ThirdStream,
        FourthStream,
        FivesStream
    }

    /// <summary>
    /// Источник тревоги
    /// </summary>
    public enum AlarmEventType
    {
        AlarmInput,
        ExternalInput,
        LoadSensor
    }
}
