using System.Text.RegularExpressions;

namespace TELRANOR
{
    public static class StringHelper
    {
        /// <summary>
        /// Example: "kit@cat.com" is valid; "kit@cat", "kit cat@cat.com" and "" are not.
        /// </summary>
        public static bool IsValidEmail(this string s)
        {
            return Regex.IsMatch(s, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
