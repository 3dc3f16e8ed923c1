/*
 * Exception whose Code property returns MessageError.ArhiveNotFindFile as an int, which is 404 in
 * the enum.
 */
namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public class ArhiveNotFindFileException : IntegrationBaseException
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public override int Code
        {
            get
            {
                return (int) XmlSchemas.MessageEnum.MessageError.ArhiveNotFindFile;
            }
        }
    }
}
