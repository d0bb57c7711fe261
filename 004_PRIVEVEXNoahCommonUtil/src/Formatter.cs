using System;
using System.Globalization;

namespace PRIVEVEX.Noah.NoahData
{
    /// <summary>
    /// Culture-independent text forms of dates and numbers.
    /// </summary>
    public static class Formatter
    {
        /// <summary>
        /// The time taken as the given kind, in UTC, to the tick: "2017-03-15T10:20:30.0000000Z".
        /// </summary>
        public static string GetFormattedEtagUTC(DateTime dt, DateTimeKind dateTimeKind)
        {
            var utc = DateTime.SpecifyKind(dt, dateTimeKind).ToUniversalTime();
            return utc.ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// At least two digits: 7 gives "07".
        /// </summary>
        public static string GetFormattedNumberTwo(long number)
        {
            return number.ToString("D2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// At least four digits: 7 gives "0007".
        /// </summary>
        public static string GetFormattedNumberFour(long number)
        {
            return number.ToString("D4", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time in UTC, year first: "2017-03-15T10:20:30Z".
        /// </summary>
        public static string GetFormattedBirthtimeUTC(DateTime dt)
        {
            return dt.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }
    }
}
