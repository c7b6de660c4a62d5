using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quarovan.Standard.Data
{
    /// <summary>
    /// A list that lets its owner take part in changes: every item added (by Add or Insert) is
    /// handed to <see cref="AddMethod"/>, and an item is only removed when
    /// <see cref="DeleteRequestMethod"/> allows it.
    /// </summary>
    public class DelegatedList<T> : Collection<T>
    {
        public SingleArgumentDelegate<T> AddMethod { get; set; }

        /// <summary>
        /// Asked before an item is removed (also by Clear); returning false keeps the item.
        /// </summary>
        public Func<T, bool> DeleteRequestMethod { get; set; }

        /// <summary>
        /// The items converted one by one, in order.
        /// </summary>
        public List<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter)
        {
            var result = new List<TOutput>(Count);
            foreach (T item in this)
            {
                result.Add(converter(item));
            }

            return result;
        }

        /// <summary>
        /// The index of the first item that matches, or -1.
        /// </summary>
        public int FindIndex(Predicate<T> match)
        {
            for (int i = 0; i < Count; i++)
            {
                if (match(this[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (AddMethod != null)
            {
                AddMethod(item);
            }
        }

        protected override void RemoveItem(int index)
        {
            if (IsDeleteAllowed(this[index]))
            {
                base.RemoveItem(index);
            }
        }

        protected override void ClearItems()
        {
            for (int index = Count - 1; index >= 0; index--)
            {
                RemoveItem(index);
            }
        }

        private bool IsDeleteAllowed(T item)
        {
            return DeleteRequestMethod == null || DeleteRequestMethod(item);
        }
    }
}
