using System;

namespace GUI.Client
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// День date со временем суток timeOfDay
        /// </summary>
        public static DateTime DateAddTime(DateTime date, TimeSpan timeOfDay)
        {
            return date.Date + timeOfDay;
        }
    }
}
