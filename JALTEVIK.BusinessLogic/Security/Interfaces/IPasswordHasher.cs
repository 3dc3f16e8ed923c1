namespace JALTEVIK.BusinessLogic.Security.Interfaces
{
    public interface IPasswordHasher
    {
        /// <summary>
        /// Хэш пароля для хранения в базе данных
        /// </summary>
        string HashPassword(string password);
    }
}
