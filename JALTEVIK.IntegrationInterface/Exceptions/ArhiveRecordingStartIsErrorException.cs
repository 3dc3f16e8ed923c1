namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Попытка запустить архив  с ошибкой
    /// </summary>
    public sealed class ArhiveRecordingStartIsErrorException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                // Reports ArhiveRecordingStartIsError (400), for when recording cannot be started
                // at all, as opposed to 401.
                return (int) XmlSchemas.MessageEnum.MessageError.ArhiveRecordingStartIsError;
            }
        }
    }
}
