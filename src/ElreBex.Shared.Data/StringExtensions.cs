/*
 * String helpers for trimmed ordinal case-insensitive comparison that tolerates null,
 * empty-to-null conversion, substring search, inserting text at fixed intervals and removing
 * newlines.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace ElreBex.Shared.Data
{
    public static class StringExtensions
    {
        /// <summary>
        /// Returns false if either argument is null, even when both are null.
        /// </summary>
        public static bool EqualsIgnoreCase(string s1, string s2)
        {
            if (s1 == null || s2 == null)
            {
                return false;
            }

            return s1.Trim().Equals(s2.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool StartsWithIgnoreCase(string s1, string s2)
        {
            if (s1 == null || s2 == null)
            {
                return false;
            }

            return s1.Trim().StartsWith(s2.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public static string NullIfEmpty(this string x)
        {
            return string.IsNullOrEmpty(x) ? null : x;
        }

        public static bool ContainsIgnoreCase(this string source, string toCheck)
        {
            if (source == null)
            {
                throw new ArgumentNullException("Source is null");
            }

            // A null or empty search string gives false, whereas IndexOf would report a match at
            // 0.
            return string.IsNullOrEmpty(toCheck) ? false : source.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static string InsertAtIntervals(this string s, int interval, string value)
        {
            // A string no longer than the interval is returned unchanged.
            if (s == null || s.Length <= interval)
            {
                return s;
            }

            var sb = new StringBuilder(s);

            // Inserts from the last boundary backwards so that earlier indices stay valid. For
            // "abcdefg", interval 3 and "-", the loop starts at 3*((7-1)/3)=6 and gives
            // "abc-def-g". The length minus one keeps a separator off the end, so "abcdef" becomes
            // "abc-def".
            for (var i = interval * ((s.Length - 1) / interval); i > 0; i -= interval)
            {
                sb.Insert(i, value);
            }

            return sb.ToString();
        }

        public static string StripAllNewlines(this string s)
        {
            // Removes CRLF, a lone CR and a lone LF; a null string throws from Regex.Replace.
            return Regex.Replace(s, @"\r\n?|\n", string.Empty);
        }

    }
}
