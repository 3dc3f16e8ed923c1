namespace JALTEVIK.BusinessLogic.SystemLog
{
    /// <summary>
    /// Тип события системного журнала
    /// </summary>
    public enum SystemLogEventTypes
    {
        Start,
        Stop,
        SdkError
    }
}
