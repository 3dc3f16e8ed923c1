/*
 * Turns a channel's archive events into timeline data for one cell, and re-reads that cell's whole
 * day from the archive to rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GUI.Client.Helpers;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Controls.Utils;

namespace GUI.TimeControl.DataServices
{
    /// <summary>
    /// Данные шкалы записей: периоды записей канала за день (записи приходят по времени начала)
    /// </summary>
    public static class TimeLineDataService
    {
        /// <summary>
        /// The date is cut to midnight and each event becomes a period carrying its record type;
        /// events are not sorted or clipped here, so periods that run past the day are left to
        /// whatever draws them.
        /// </summary>
        public static BuildingTimelineInformation Build(int cellNumber, int channelId, DateTime date,
            IEnumerable<IArchiveEvent> events)
        {
            // An event with no EndTime is still recording, so its period ends at the current clock
            // time: a recording started at 09:00 and read at 11:30 spans 09:00 to 11:30.
            return new BuildingTimelineInformation
            {
                CellNumber = cellNumber,
                ChannelId = channelId,
                Date = date.Date,
                Periods = events.Select(e => new TimePeriod
                {
                    Start = e.StartTime,
                    End = e.EndTime ?? DateTime.Now,
                    Type = e.RecordType
                }).ToList()
            };
        }

        /// <summary>
        /// Перечитать периоды канала из архива
        /// </summary>
        public static BuildingTimelineInformation Refresh(BuildingTimelineInformation info)
        {
            // The query covers the stored Date up to one day later and keeps the cell and channel.
            return Build(info.CellNumber, info.ChannelId, info.Date,
                EventFileIntersection.ExecuteIntersection(info.ChannelId, info.Date, info.Date.AddDays(1)));
        }
    }
}
