using System.Collections.Generic;
using System.Linq;

namespace Quarovan.Standard
{
    /// <summary>
    /// Gives an object a name that no other object in its list has.
    /// </summary>
    public static class UniqueNameProvider
    {
        /// <summary>
        /// Keeps the name of the item when it is set and not used by another item of the list;
        /// otherwise names it "&lt;base&gt; n" with the lowest free n, the base being its name without a
        /// trailing number, or its type name when it has no name.
        /// </summary>
        public static void ProvideUniqueName<T>(IEnumerable<T> list, T item) where T : IName
        {
            var usedNames = new HashSet<string>(list.Where(other => !ReferenceEquals(other, item)).Select(other => other.Name));
            string name = item.Name;
            if (!string.IsNullOrEmpty(name) && !usedNames.Contains(name))
            {
                return;
            }

            string baseName = string.IsNullOrEmpty(name) ? item.GetType().Name : name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').TrimEnd();
            if (baseName.Length == 0)
            {
                baseName = item.GetType().Name;
            }

            int number = 1;
            while (usedNames.Contains(baseName + " " + number))
            {
                number++;
            }

            item.Name = baseName + " " + number;
        }
    }
}
