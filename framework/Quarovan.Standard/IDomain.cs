using System.Collections;

namespace Quarovan.Standard
{
    /// <summary>
    /// Restricts the values a property may take to a list.
    /// </summary>
    public interface IDomain
    {
        /// <summary>
        /// The allowed values of the property, or null when any value of its type is allowed.
        /// </summary>
        ICollection GetDomain(string property);
    }
}
