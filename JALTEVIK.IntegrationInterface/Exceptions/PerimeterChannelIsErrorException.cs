using JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum;


namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Канал в состоянии ошибки
    /// </summary>
    public sealed class PerimeterChannelIsErrorException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            // Reports PerimeterChannelIsError (304); stream-level errors use 305, which has no
            // exception class here.
            get { return (int) MessageError.PerimeterChannelIsError; }
        }
    }
}
