using System;

namespace Quarovan.Probabilistic
{
    /// <summary>
    /// Marks a property that holds a stochast and describes how the stochast is presented.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StochastAttribute : Attribute
    {
        /// <summary>
        /// The stochast has a design value next to its mean.
        /// </summary>
        public bool HasDesign { get; set; }

        /// <summary>
        /// Only the error part of the stochast is shown, not its distribution.
        /// </summary>
        public bool ErrorOnly { get; set; }

        /// <summary>
        /// The associated property is the stochast property's name without the "Stochast" suffix.
        /// </summary>
        public bool AutoAssociatedProperty { get; set; }
    }
}
