/*
 * Keeps one process-wide registry of archive events, each paired with a timer action. An event can
 * be found or removed by its ExternalEvent guid as well as by the event object itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Utils.Generics;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.IntegrationSupport.Holders
{
    public class RecordingHolder : GenericSimpleHolder<IArchiveEvent, TimerAction>
    {
        public static readonly RecordingHolder Instance = new RecordingHolder();

        public IEnumerable<KeyValuePair<IArchiveEvent, TimerAction>> EnumerableCollection
        {
            get { return _collection; }
        }

        private RecordingHolder() : base(false)
        {
        }

        /// <summary>
        /// Очистить коллекцию
        /// </summary>
        public void Clear()
        {
            _collection.Clear();
        }

        public void Add(IArchiveEvent ev, TimerAction timer)
        {
            SetValue(ev, timer);
        }

        public IArchiveEvent GetEvent(Guid guid)
        {
            // Linear scan over all keys; returns an event whose ExternalEvent equals the guid, or
            // null, so if several events share a guid only one of them is found.
            return _collection.Keys.Where(archiveEvent => archiveEvent.ExternalEvent == guid).FirstOrDefault();
        }

        public void RemoveEvent(IArchiveEvent ev)
        {
            Remove(ev);
        }

        public void RemoveEvent(Guid guidEvent)
        {
            // An unknown guid is ignored and no error is raised.
            IArchiveEvent ev = GetEvent(guidEvent);
            if (ev != null)
            {
                Remove(ev);
            }
        }
    }
}
