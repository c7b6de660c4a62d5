using System;

namespace Quarovan.Standard.Extensions
{
    /// <summary>
    /// Comparisons of floating point values.
    /// </summary>
    public static class DoubleExtensions
    {
        /// <summary>
        /// Whether the values differ by no more than the tolerance. NaN equals nothing.
        /// </summary>
        public static bool AlmostEquals(this double value, double other, double tolerance = 1e-7)
        {
            return value == other || Math.Abs(value - other) <= tolerance;
        }
    }
}
