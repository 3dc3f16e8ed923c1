/*
 * Single shared store that maps each live SessionInfo to its expiry timer and adds lookup by
 * session Guid. Lookups scan the keys linearly and take the first SessionInfo whose Guid matches,
 * because the keys are whole SessionInfo objects and not Guids.
 */
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.Integration.Session;
using JALTEVIK.Utils.Generics;

namespace JALTEVIK.Integration.Holders
{
    public class SessionHolder : GenericSimpleHolder<SessionInfo, TimerSession>
    {
        /// <summary>
        /// The constructor is private, so Instance is the only holder and every SessionClient call
        /// shares it.
        /// </summary>
        private SessionHolder() : base(false)
        { }

        public static readonly SessionHolder Instance = new SessionHolder();

        public void Clear()
        {
            _collection.Clear();
        }

        public void AddSession(SessionInfo sessionInfo, TimerSession timerSession)
        {
            SetValue(sessionInfo, timerSession);
        }
        public SessionInfo GetSession(System.Guid guid)
        {
            return _collection.Keys.Where(sInfo => sInfo.Guid == guid).FirstOrDefault();
        }
        public TimerSession GetTimer(System.Guid guid)
        {
            // Returns null for an unknown Guid instead of calling GetValue with a null key.
            var sessionInfo = _collection.Keys.Where(sInfo => sInfo.Guid == guid).FirstOrDefault();
            if (sessionInfo == null) return null;

            return GetValue(sessionInfo);
        }
        public void RemoveSession(SessionInfo sessionInfo)
        {
            Remove(sessionInfo);
        }
        /// <summary>
        /// Exposes the holder's own collection for enumeration.
        /// </summary>
        public IEnumerable<KeyValuePair<SessionInfo, TimerSession>> EnumerableCollection
        {
            get { return _collection; }
        }
    }
}
