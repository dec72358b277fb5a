// Stand-in for UniRx's CompositeDisposable: a bag of subscriptions disposed together (Clear disposes and keeps it usable).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniRx
{
    public sealed class CompositeDisposable : ICollection<IDisposable>, IDisposable
    {
        private readonly List<IDisposable> items = new List<IDisposable>();

        public bool IsDisposed { get; private set; }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// UniRx throws ArgumentNullException for a null item. This stub stores it, or, once
        /// disposed, calls Dispose on it.
        /// </summary>
        public void Add(IDisposable item)
        {
            if (IsDisposed)
            {
                item.Dispose();
                return;
            }
            items.Add(item);
        }

        public bool Remove(IDisposable item)
        {
            if (!items.Remove(item))
            {
                return false;
            }
            item.Dispose();
            return true;
        }

        public void Clear()
        {
            var old = items.ToArray();
            items.Clear();
            foreach (var item in old)
            {
                item.Dispose();
            }
        }

        public void Dispose()
        {
            IsDisposed = true;
            Clear();
        }

        public bool Contains(IDisposable item) => items.Contains(item);

        public void CopyTo(IDisposable[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public IEnumerator<IDisposable> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
