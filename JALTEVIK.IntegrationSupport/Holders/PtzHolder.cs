/*
 * Keeps one process-wide registry of timed PTZ tours, pairing a device, channel and tour number
 * with the timer that stops the tour. PtzImp adds an entry when it starts a tour with a positive
 * timeout. A stop request finds the entry by the same three values, stops its timer and removes
 * it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.Utils.Generics;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.IntegrationSupport.Holders
{
    public class PtzInfo
    {
        public Guid Device;

        public int ChannelNumber;
        
        public int Number;
    }

    public class PtzHolder : GenericSimpleHolder<PtzInfo, TimerAction>
    {
        public static readonly PtzHolder Instance = new PtzHolder();

        public IEnumerable<KeyValuePair<PtzInfo, TimerAction>> EnumerableCollection
        {
            get { return _collection; }
        }

        private PtzHolder() : base(false)
        {
        }

        /// <summary>
        /// Очистить коллекцию
        /// </summary>
        public void Clear()
        {
            _collection.Clear();
        }

        public void Add(PtzInfo ptzInfo, TimerAction timer)
        {
            SetValue(ptzInfo, timer);
        }

        public PtzInfo GetPtz(Guid device, int channelNumber, int number)
        {
            // Matches on the three fields, not on the stored key object, because callers only have
            // the values from the request; this is a linear scan over all keys that returns one
            // match or null.
            return _collection.Keys.Where(ptzInfo => ptzInfo.Device == device 
                                                  && ptzInfo.ChannelNumber == channelNumber 
                                                  && ptzInfo.Number == number).FirstOrDefault();
        }

        /// <summary>
        /// Does nothing when no entry matches.
        /// </summary>
        public void RemovePtz(Guid device, int channelNumber, int number)
        {
            PtzInfo ptzInfo = GetPtz(device, channelNumber, number);
            if (ptzInfo != null)
            {
                Remove(ptzInfo);
            }
        }
    }
}
