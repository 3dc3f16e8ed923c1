namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Камера не поддерживает PTZ
    /// </summary>
    public sealed class PtzNotSupportException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            // Reports PtzNotSupport (501), for a PTZ request sent to a channel that lacks PTZ.
            get { return (int) XmlSchemas.MessageEnum.MessageError.PtzNotSupport; }
        }
    }
}
