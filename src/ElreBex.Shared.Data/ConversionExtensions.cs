using System;
using System.Text;

namespace ElreBex.Shared.Data
{
    /// <summary>
    /// All conversions use UTF-8, so StringToBase64 and Base64ToString round-trip. For example,
    /// "hi" becomes bytes 0x68 0x69, which encode to "aGk=".
    /// </summary>
    public static class ConversionExtensions
    {
        /// <summary>
        /// Converts the given string to the corresponding byte array
        /// </summary>
        /// <param name="str">The string to convert</param>
        public static byte[] StringToByteArray(this string str)
        {
            var encoding = new UTF8Encoding();
            // A null string throws ArgumentNullException from GetBytes.
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Converts the given Byte Array to the corresponding string
        /// </summary>
        /// <param name="bytes">The byte array to convert</param>
        public static string ByteArrayToString(this byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }


        /// <summary>
        /// Converts the given string to the corresponding base64 string
        /// </summary>
        /// <param name="toEncode">The string to convert</param>
        public static string StringToBase64(this string toEncode)
        {
            var encodedBytes = Encoding.UTF8.GetBytes(toEncode);
            var base64String = Convert.ToBase64String(encodedBytes);
            return base64String;
        }

        /// <summary>
        /// Converts the given Base64 string to the corresponding string
        /// </summary>
        /// <param name="toDecode">The string to convert</param>
        public static string Base64ToString(this string toDecode)
        {
            // Throws FormatException when the input is not valid Base64.
            var decodedBytes = Convert.FromBase64String(toDecode);
            var stringValue = Encoding.UTF8.GetString(decodedBytes);
            return stringValue;
        }
    }
}
