/*
 * Holds a value so that a using block releases it as a COM object on Dispose; the release step
 * ignores null and non-COM values.
 */
using System;

namespace ElreBex.Shared.Data.Com
{
    public class ComReleaseWrapper<T> : IDisposable where T : class
    {
        public ComReleaseWrapper(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        public void Dispose()
        {
            Value.ReleaseComObject();
        }

        public bool IsNull()
        {
            return Value == null;
        }
    }
}
