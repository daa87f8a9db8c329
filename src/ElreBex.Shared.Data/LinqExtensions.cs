/*
 * Small helpers: default-value checks for reference and value types, enum parsing in a throwing
 * case-insensitive form and a non-throwing form, and date conversion through the sortable "s"
 * pattern.
 */
using System;
using System.Globalization;

namespace ElreBex.Shared.Data
{
    public static class LinqExtensions
    {
        public static bool IsDefaultOrNull<T>(this T keyPair) where T : class
        {
            return keyPair == null || keyPair.Equals(default(T));
        }

        public static bool IsDefault<T>(this T keyPair) where T : struct
        {
            return keyPair.Equals(default(T));
        }

        public static T ParseEnum<T>(this string enumString) where T : struct
        {
            // The same ArgumentException is thrown for a null or empty string as for a non-enum T;
            // an unknown name still throws from Enum.Parse.
            if (string.IsNullOrEmpty(enumString) || !typeof(T).IsEnum)
            {
                throw new ArgumentException("Type given must be an Enum");
            }

            return (T)Enum.Parse(typeof(T), enumString, true);
        }

        public static bool TryParseEnum<T>(this string value, out T result) where T : struct
        {
            // Passes ignoreCase false, so unlike ParseEnum this overload is case-sensitive.
            return TryParseEnum(value, out result, false);
        }

        public static bool TryParseEnum<T>(string value, out T result, bool ignoreCase) where T : struct
        {
            result = default(T);
            try
            {
                result = (T)Enum.Parse(typeof(T), value, ignoreCase);
                return true;
            }
            catch
            {
            }

            return false;
        }

        public static string ToInvariantString(this DateTime dateTime)
        {
            // The "s" pattern writes yyyy-MM-ddTHH:mm:ss with no offset or fractional seconds, so
            // those parts are lost.
            return dateTime.ToString("s", CultureInfo.InvariantCulture);
        }

        public static DateTime ParseInvariantDateTime(this string dateTime)
        {
            // Only that exact layout is accepted; any other text throws FormatException.
            return DateTime.ParseExact(dateTime, "s", CultureInfo.InvariantCulture);
        }
    }
}
