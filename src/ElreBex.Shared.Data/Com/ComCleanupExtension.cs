/*
 * Helpers for releasing COM objects: ReleaseComObject frees an item's COM reference,
 * WithComCleanup wraps an item so disposal releases it, and ComLinq hands a COM collection to
 * ComCleanupWrapper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ElreBex.Shared.Data.Com
{
    public static class ComCleanupExtension
    {
        public static void ReleaseComObject<T>(this T item) where T : class
        {
            // Null and non-COM items are ignored, so the call is harmless on any reference type.
            if (item != null && Marshal.IsComObject(item))
            {
                Marshal.ReleaseComObject(item);
            }
        }

        public static ComReleaseWrapper<T> WithComCleanup<T>(this T item) where T : class
        {
            return new ComReleaseWrapper<T>(item);
        }

        public static IEnumerable<T> ComLinq<T, R>(this IEnumerable comCollection)
            where T : class where R : class
        {
            return new ComCleanupWrapper<T, R>(comCollection);
        }
    }
}
