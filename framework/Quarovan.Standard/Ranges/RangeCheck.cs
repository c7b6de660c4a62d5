using System;

namespace Quarovan.Standard.Ranges
{
    /// <summary>
    /// Tests a value against a lower or upper limit that may or may not be valid itself; values
    /// within the tolerance of the limit count as equal to it.
    /// </summary>
    internal static class RangeCheck
    {
        internal static bool IsBelow(double value, double minimum, bool inclusive, double tolerance)
        {
            return inclusive ? value < minimum - Math.Abs(tolerance) : value <= minimum + Math.Abs(tolerance);
        }

        internal static bool IsAbove(double value, double maximum, bool inclusive, double tolerance)
        {
            return inclusive ? value > maximum + Math.Abs(tolerance) : value >= maximum - Math.Abs(tolerance);
        }
    }
}
