/*
 * Formats an integer as an English ordinal by checking the end of its decimal text.
 */
using System;

namespace FMod
{
    public static class IntegerExtensions
    {
        public static string ToOrdinal(this int num)
        {
            var s = num.ToString();

            // The teens are checked before the single digits so that 11, 12 and 13 end in th. For
            // example, 112 gives 112th while 22 gives 22nd.
            if (s.EndsWith("11"))
            {
                return s + "th";
            }

            if (s.EndsWith("12"))
            {
                return s + "th";
            }

            if (s.EndsWith("13"))
            {
                return s + "th";
            }

            if (s.EndsWith("1"))
            {
                return s + "st";
            }

            if (s.EndsWith("2"))
            {
                return s + "nd";
            }

            if (s.EndsWith("3"))
            {
                return s + "rd";
            }

            // Negative numbers keep their sign, so -3 gives -3rd.
            return s + "th";
        }
    }
}
