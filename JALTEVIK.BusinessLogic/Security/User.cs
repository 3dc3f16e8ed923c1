/*
 * Holds a user's id, name and blocked flag as settable properties, which satisfies the read-only
 * IUser contract.
 */
using JALTEVIK.BusinessLogic.Security.Interfaces;

namespace JALTEVIK.BusinessLogic.Security
{
    /// <summary>
    /// Пользователь системы (таблица users)
    /// </summary>
    public class User : IUser
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsBlocked { get; set; }
    }
}
