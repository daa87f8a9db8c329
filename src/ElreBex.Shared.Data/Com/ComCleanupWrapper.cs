using System;
using System.Collections;
using System.Collections.Generic;

namespace ElreBex.Shared.Data.Com
{
    /// <summary>
    /// Presents a COM collection as IEnumerable&lt;T&gt;. Each item is released once the enumerator
    /// moves past it. The collection itself is released, cast to R, when the enumerator is
    /// disposed.
    /// </summary>
    internal sealed class ComCleanupWrapper<T, R> : IEnumerable<T> where T : class where R : class
    {
        private readonly IEnumerable _source;

        public ComCleanupWrapper(IEnumerable source)
        {
            _source = source;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new ComCleanupEnumerator<T, R>(_source.GetEnumerator(), _source);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal sealed class ComCleanupEnumerator<T, R> : IEnumerator<T> where T : class where R : class
    {
        private IEnumerator _source;
        private IEnumerable _collection;

        public ComCleanupEnumerator(IEnumerator source, IEnumerable collection)
        {
            _source = source;
            _collection = collection;
        }

        #region IEnumerator<T> Members

        public T Current { get; private set; }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (_source != null)
            {
                // Release the previous item
                Current.ReleaseComObject();
                // The previous item is released before advancing, so callers must not keep Current
                // beyond the next MoveNext call.
                Current = null;

                if (!_source.MoveNext())
                {
                    return false;
                }

                var tmp = _source.Current as T;
                if (tmp == null)
                {
                    // Items that are not T are released at once and skipped. The recursive call
                    // repeats this until it finds a T or reaches the end.
                    _source.Current.ReleaseComObject();
                    return MoveNext();
                }

                Current = tmp;
            }
            // Returns false once disposed, because Dispose sets _source to null.
            return _source != null;
        }

        public void Reset()
        {
            if (_source == null)
            {
                throw new ObjectDisposedException("ComCleanupEnumerator");
            }
            Current.ReleaseComObject();
            _source.Reset();
            Current = null;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_source is IDisposable)
            {
                ((IDisposable)_source).Dispose();
            }
            _source = null;
            if (Current != null)
            {
                Current.ReleaseComObject();
                Current = null;
            }

            (_collection as R).ReleaseComObject();
            _collection = null;
        }

        #endregion
    }
}
