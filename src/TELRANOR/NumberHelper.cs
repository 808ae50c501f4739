/*
 * Formats coins, times and cat ids for display. Coins show as whole numbers with thousands
 * separators; the reduced form shortens them with K, M, B or T, and showCurrency adds the
 * currency name.
 */
using System;
using System.Globalization;

namespace TELRANOR
{
    public static class NumberHelper
    {
        private const string Currency = " CatBits";
        private static readonly string[] ReducedSuffixes = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Example: 1234567.8 gives "1,234,567"; with truncateToNiceLoking only the three leading
        /// digits stay, giving "1,230,000".
        /// </summary>
        public static string ToPrettyCoins(double value, bool showCurrency = false, bool truncateToNiceLoking = false)
        {
            long coins = (long)Math.Floor(value);
            if (truncateToNiceLoking)
            {
                long unit = 1;
                while (Math.Abs(coins / unit) >= 1000)
                {
                    unit *= 10;
                }
                coins = coins / unit * unit;
            }

            return AddCurrency(coins.ToString("N0", CultureInfo.InvariantCulture), showCurrency);
        }

        /// <summary>
        /// Example: 999 gives "999", 1250 gives "1.2K", 3400000 gives "3.4M".
        /// </summary>
        public static string ToPrettyReducedCoins(double value, bool showCurrency)
        {
            int suffix = 0;
            while (Math.Abs(value) >= 1000 && suffix < ReducedSuffixes.Length - 1)
            {
                value /= 1000;
                suffix++;
            }

            string text = suffix == 0 ? Math.Floor(value).ToString("0", CultureInfo.InvariantCulture)
                : (Math.Floor(value * 10) / 10).ToString("0.#", CultureInfo.InvariantCulture) + ReducedSuffixes[suffix];
            return AddCurrency(text, showCurrency);
        }

        /// <summary>
        /// Example: 1 hour 2 minutes 5 seconds gives "1:02:05", or "1h 2m 5s" in the long format;
        /// 2 minutes 5 seconds gives "02:05".
        /// </summary>
        public static string ToTimeString(TimeSpan time, bool longFormat = false)
        {
            int hours = (int)time.TotalHours;
            if (longFormat)
            {
                return string.Format("{0}h {1}m {2}s", hours, time.Minutes, time.Seconds);
            }

            return hours > 0 ? string.Format("{0}:{1:00}:{2:00}", hours, time.Minutes, time.Seconds)
                : string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
        }

        /// <summary>
        /// Example: 42 gives "#0042".
        /// </summary>
        public static string ToCatIdString(int id)
        {
            return string.Format("#{0:0000}", id);
        }

        private static string AddCurrency(string text, bool showCurrency)
        {
            return showCurrency ? text + Currency : text;
        }
    }
}
