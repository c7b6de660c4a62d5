using System;

namespace Quarovan.Standard.Units
{
    /// <summary>
    /// The lowest valid value of a numeric property; checked by <see cref="Validator"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MinimumAttribute : Attribute
    {
        /// <param name="minValue">The limit.</param>
        /// <param name="minInclusive">Whether the limit itself is valid.</param>
        /// <param name="tolerance">Values this close to the limit count as equal to it.</param>
        public MinimumAttribute(double minValue, bool minInclusive = true, double tolerance = 0)
        {
            MinValue = minValue;
            MinInclusive = minInclusive;
            Tolerance = tolerance;
        }

        public double MinValue { get; private set; }

        public bool MinInclusive { get; private set; }

        public double Tolerance { get; private set; }
    }
}
