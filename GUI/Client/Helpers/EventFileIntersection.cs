/*
 * Fetches a channel's archive events between two times from the archive controller, resolved
 * through the IoC container, and can keep only one record type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace GUI.Client.Helpers
{
    /// <summary>
    /// События архива канала, записи которых пересекают интервал
    /// </summary>
    public static class EventFileIntersection
    {
        public static List<IArchiveEvent> ExecuteIntersection(int channelId, DateTime start, DateTime end)
        {
            return IoCServiceHelper.ArchiveController.GetEvents(channelId, start, end);
        }

        /// <summary>
        /// The type filter runs in memory after the full fetch, so a type with no matches gives an
        /// empty list.
        /// </summary>
        public static List<IArchiveEvent> ExecuteIntersection(int channelId, DateTime start, DateTime end, RecordEventType videoType)
        {
            return ExecuteIntersection(channelId, start, end).Where(e => e.RecordType == videoType).ToList();
        }
    }
}
