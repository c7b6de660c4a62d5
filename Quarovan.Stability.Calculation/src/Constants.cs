/*
 * Fixed key names for grid data settings and a placeholder safety factor, exposed as read-only
 * properties that return the same literal on every access.
 */
namespace Quarovan.Stability.Calculation
{
    public static class Constants
    {
        public static string GridDataID { get { return "Grid"; } }
        public static string XLeftKeyName { get { return "XLeft"; } }
        public static string XRightKeyName { get { return "XRight"; } }
        public static string ZBottomKeyName { get { return "ZBottom"; } }
        public static string ZTopKeyName { get { return "ZTop"; } }
        public static string ZIntervalKeyName { get { return "ZInterval"; } }
        public static string XIntervalKeyName { get { return "XInterval"; } }
        public static double NoValueSafetyFactor { get { return 9999.999; } }
    }
}
