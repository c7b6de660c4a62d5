using System;

namespace Quarovan.Mathematics
{
    /// <summary>
    /// Comparisons of coordinates that treat values closer than a small tolerance as equal.
    /// </summary>
    public static class ComputeDoubles
    {
        private const double Tolerance = 1e-7;

        /// <summary>
        /// Equal means strictly closer than the tolerance, e.g. 1.00000005 and 1.0.
        /// </summary>
        public static bool IsNearEqual(this double value, double other)
        {
            return Math.Abs(value - other) < Tolerance;
        }

        public static bool IsLessThan(this double value, double other)
        {
            return value < other - Tolerance;
        }

        public static bool IsGreaterThan(this double value, double other)
        {
            return value > other + Tolerance;
        }

        /// <summary>
        /// Values within the tolerance count as equal, so 1.00000005 is less than or equal to 1.0.
        /// </summary>
        public static bool IsLessThanOrEqualTo(this double value, double other)
        {
            return value < other + Tolerance;
        }

        public static bool IsGreaterThanOrEqualTo(this double value, double other)
        {
            return value > other - Tolerance;
        }
    }
}
