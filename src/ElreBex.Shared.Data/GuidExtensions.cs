/*
 * Tests whether a string parses as a Guid by trying to construct one; any exception, including the
 * one thrown for null input, yields false.
 */
using System;

namespace ElreBex.Shared.Data
{
    public static class GuidExtensions
    {
        public static bool IsGuid(this string stringValue)
        {
            try
            {
                new Guid(stringValue);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
