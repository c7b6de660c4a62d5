using System;

namespace Quarovan.Standard.Units
{
    /// <summary>
    /// The highest valid value of a numeric property; checked by <see cref="Validator"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MaximumAttribute : Attribute
    {
        /// <param name="maxValue">The limit.</param>
        /// <param name="maxInclusive">Whether the limit itself is valid.</param>
        /// <param name="tolerance">Values this close to the limit count as equal to it.</param>
        public MaximumAttribute(double maxValue, bool maxInclusive = true, double tolerance = 0)
        {
            MaxValue = maxValue;
            MaxInclusive = maxInclusive;
            Tolerance = tolerance;
        }

        public double MaxValue { get; private set; }

        public bool MaxInclusive { get; private set; }

        public double Tolerance { get; private set; }
    }
}
