namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// A circle in the XZ plane: its centre and radius.
    /// </summary>
    public class Circle
    {
        public double Xcentre { get; set; }

        public double Zcentre { get; set; }

        public double Radius { get; set; }
    }
}
