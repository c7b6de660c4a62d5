using System.Collections.Generic;

namespace Quarovan.Standard.Extensions
{
    /// <summary>
    /// Operations of <see cref="List{T}"/> for any <see cref="IList{T}"/>.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Adds the items at the end, in order.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            // A copy first, so a list can be added to itself.
            foreach (T item in new List<T>(items))
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Sorts the items in place in their natural order.
        /// </summary>
        public static void Sort<T>(this IList<T> list)
        {
            var items = new List<T>(list);
            items.Sort();
            for (int i = 0; i < items.Count; i++)
            {
                list[i] = items[i];
            }
        }
    }
}
