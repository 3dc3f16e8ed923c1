/*
 * Exposes a user's identifier, name and blocked flag as read-only properties for callers.
 */
namespace JALTEVIK.BusinessLogic.Security.Interfaces
{
    /// <summary>
    /// Пользователь системы
    /// </summary>
    public interface IUser
    {
        int Id { get; }
        string Name { get; }
        bool IsBlocked { get; }
    }
}
