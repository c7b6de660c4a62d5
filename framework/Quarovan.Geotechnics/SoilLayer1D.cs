using System;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A layer of a 1D soil profile between TopLevel and BottomLevel. Layers sort from the top
    /// down.
    /// </summary>
    public class SoilLayer1D : SoilLayer, IComparable<SoilLayer1D>
    {
        public double TopLevel { get; set; }

        public double BottomLevel { get; set; }

        public int CompareTo(SoilLayer1D other)
        {
            return other == null ? -1 : other.TopLevel.CompareTo(TopLevel);
        }
    }
}
