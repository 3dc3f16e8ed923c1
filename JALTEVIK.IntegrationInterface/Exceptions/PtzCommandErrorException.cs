namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Ошибка выполнения команды
    /// </summary>
    public sealed class PtzCommandErrorException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                // Reports PtzCommandError (505); the missing preset and bypass codes 502 and 503
                // have no classes here.
                return (int) XmlSchemas.MessageEnum.MessageError.PtzCommandError;
            }
        }
    }
}
