namespace Quarovan.WTIStability
{
    /// <summary>
    /// The result of one geotextile crossed by a sliding curve: the moment it resists with, the
    /// tensile strength it mobilizes, its embedding length and where the curve crosses it.
    /// </summary>
    public class GeotextileResults
    {
        public double ResistingMoment { get; set; }

        public double MobilizedTensile { get; set; }

        public double EmbeddingLength { get; set; }

        public double IntersectionX { get; set; }

        public double IntersectionZ { get; set; }

        public double Intersection2X { get; set; }

        public double Intersection2Z { get; set; }
    }
}
