namespace JALTEVIK.IntegrationInterface.Exceptions
{
    /// <summary>
    /// Не найден периметр
    /// </summary>
    public sealed class PerimeterNotFoundedException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            // Reports PerimeterNotFounded (200); the class name and the enum member share the same
            // spelling.
            get { return (int)XmlSchemas.MessageEnum.MessageError.PerimeterNotFounded; }
        }
    }
}
