namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// A value extrapolated to both edges of an interpolation column, with the angle (radians) of
    /// the straight line through the two help verticals that gave it.
    /// </summary>
    public class AreaBoundary
    {
        public double LeftValue { get; set; }

        public double RightValue { get; set; }

        public double AtanAngle { get; set; }
    }
}
