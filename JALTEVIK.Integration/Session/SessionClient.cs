/*
 * Process-wide session manager that records a login under a Guid and expires it through a
 * TimerSession. Create stores a SessionInfo with a started timer whose callback calls Remove for
 * the same Guid, and KeepAlive renews a session by running Create again. Remove stops the timer
 * before dropping the entry. All state lives in the shared SessionHolder, so every caller of
 * Instance sees the same sessions.
 */
using System;
using JALTEVIK.Integration.Holders;

namespace JALTEVIK.Integration.Session
{
    public sealed class SessionClient : ISessionClient
    {
        #region Vars

        public static readonly ISessionClient Instance = new SessionClient();
        
        private readonly SessionHolder _sessions = SessionHolder.Instance;

        #endregion

        #region Constructors

        private SessionClient()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The timer callback captures only the Guid, so when it fires it removes whatever session
        /// then holds that Guid.
        /// </summary>
        public void Create(Guid guid, string login)
        {
            // A repeated login under the same Guid replaces the earlier session and its timer.
            Remove(guid);
            var sessionInfo = new SessionInfo {Guid = guid, Login = login};

            var timerSession = new TimerSession(sessionInfo.Guid, () => Remove(guid));
            timerSession.Start();

            _sessions.AddSession(sessionInfo, timerSession);
        }
        public void KeepAlive(Guid guid)
        {
            var sessionInfo = _sessions.GetSession(guid);
            // KeepAlive on an unknown or expired Guid does nothing, so it cannot bring back a
            // session.
            if (sessionInfo == null) return;
            var login = sessionInfo.Login;
            // Create first removes the old entry and stops its timer, so that timer cannot drop
            // the renewed session.
            Create(guid, login);
        }
        /// <summary>
        /// ActionHelper and the streaming integrator call this through CheckSession on every
        /// request.
        /// </summary>
        public bool HasSession(Guid guid)
        {
            var sessionInfo = _sessions.GetSession(guid);
            return sessionInfo != null;
        }
        public void Remove(Guid guid)
        {
            var sessionInfo = _sessions.GetSession(guid);
            if (sessionInfo != null)
            {
                // The timer is stopped before removal so it cannot fire later for a Guid that has
                // since been reused.
                _sessions.GetTimer(guid).Stop();
                _sessions.RemoveSession(sessionInfo);
            }
        }
        public string GetLogin(Guid sessionGuid)
        {
            var sessionInfo = _sessions.GetSession(sessionGuid);
            // An unknown Guid yields an empty login rather than null.
            return sessionInfo == null ? string.Empty : sessionInfo.Login;
        }
        #endregion
    }
}
