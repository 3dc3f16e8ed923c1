using System;

namespace JALTEVIK.Integration.Session
{
    /// <summary>
    /// Methods for manipulation sessions
    /// </summary>
    public interface ISessionClient
    {
        /// <summary>
        /// Creates new session
        /// </summary>
        /// <param name="sessionGuid">Guid session</param>
        /// <param name="login">User's login</param>
        void Create(Guid sessionGuid, string login);

        /// <summary>
        /// Check does session exist
        /// </summary>
        /// <param name="sessionGuid"></param>
        /// <returns></returns>
        bool HasSession(Guid sessionGuid);

        /// <summary>
        /// Removes session from list sessions
        /// </summary>
        /// <param name="sessionGuid">Guid sessions</param>
        void Remove(Guid sessionGuid);

        /// <summary>
        /// Marks that session is still active
        /// </summary>
        /// <param name="guid"></param>
        void KeepAlive(Guid guid);

        /// <summary>
        /// Gets user's login by session Guid
        /// </summary>
        /// <param name="sessionGuid"></param>
        string GetLogin(Guid sessionGuid);
    }
}
