using System;
using System.Globalization;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Время в базе данных: текст 'yyyy-MM-dd HH:mm:ss.fff' (местное время), сравнимый как строка
    /// </summary>
    public static class DbTime
    {
        public const string Format = "yyyy-MM-dd HH:mm:ss.fff";

        public static string ToDb(DateTime time)
        {
            return time.ToString(Format, CultureInfo.InvariantCulture);
        }

        public static DateTime FromDb(object value)
        {
            return DateTime.ParseExact(Convert.ToString(value), Format, CultureInfo.InvariantCulture);
        }
    }
}
