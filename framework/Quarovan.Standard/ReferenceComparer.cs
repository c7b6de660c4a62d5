using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Quarovan.Standard
{
    /// <summary>
    /// Compares objects by identity, whatever Equals they define.
    /// </summary>
    internal sealed class ReferenceComparer : IEqualityComparer<object>
    {
        /// <summary>
        /// The comparer holds no state, so one shared instance serves every set.
        /// </summary>
        internal static readonly ReferenceComparer Instance = new ReferenceComparer();

        /// <summary>
        /// The new keyword hides the static object.Equals that has the same signature.
        /// </summary>
        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(object obj)
        {
            // This ignores any overridden GetHashCode, which keeps it consistent with
            // ReferenceEquals.
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
