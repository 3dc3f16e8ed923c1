/*
 * Checks a login and password against the account controller from the IoC container; the user is
 * looked up by name first, and an unknown name returns false without any password check.
 */
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.IntegrationSupport.Helpers
{
    /// <summary>
    /// Класс для проверки пользователя
    /// </summary>
    public class AutorizationHelper
    {
        /// <summary>
        /// Проверить пользователя
        /// </summary>
        public static bool CheckUser(string login, string password)
        {
            var user = IoCServiceHelper.AccountController.FindUserByName(login);

            if (user == null)
            {
                return false;
            }

            return IoCServiceHelper.AccountController.CheckPassword(user.Id, password);
        }        
    }
}
