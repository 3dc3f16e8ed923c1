/*
 * Reads the RTSP links stored for a channel and returns one ChannelRtsp per row of channel_rtsp.
 */
using System;
using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    public class ChannelRtsp : IChannelRtsp
    {
        public int Number { get; set; }
        public string Link { get; set; }
    }

    /// <summary>
    /// RTSP-адреса потоков каналов (таблица channel_rtsp)
    /// </summary>
    public class ChannelRtspRepository : IChannelRtspRepository
    {
        /// <summary>
        /// Opens its own connection on each call and returns rows ordered by stream number, for
        /// example 0 and then 1 for a channel with two links. A channel with no rows yields an
        /// empty list, not null.
        /// </summary>
        public IEnumerable<IChannelRtsp> FindByChannelId(int channelId)
        {
            var result = new List<IChannelRtsp>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select number, link from channel_rtsp where channel_id = @p0 order by number", channelId))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    result.Add(new ChannelRtsp { Number = Convert.ToInt32(reader["number"]), Link = Convert.ToString(reader["link"]) });
            }
            return result;
        }
    }
}
