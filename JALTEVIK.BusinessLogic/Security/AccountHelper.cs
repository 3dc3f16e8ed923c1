using System.Security.Principal;

namespace JALTEVIK.BusinessLogic.Security
{
    /// <summary>
    /// Текущий пользователь приложения (задаётся при входе и выходе через AccountController)
    /// </summary>
    public static class AccountHelper
    {
        /// <summary>
        /// null, пока никто не вошёл
        /// </summary>
        public static IIdentity CurrentUserIdentity { get; internal set; }

        public static string CurrentUserIdentityName
        {
            get { return CurrentUserIdentity == null ? null : CurrentUserIdentity.Name; }
        }
    }
}
