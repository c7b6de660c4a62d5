using System.Collections.Generic;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The stress along a nail against the distance from its head.
    /// </summary>
    public class ShearStressCurve
    {
        public List<ShearStressPoint> ShearStresses { get; } = new List<ShearStressPoint>();
    }

    public class ShearStressPoint
    {
        public double Sigma { get; set; }

        public double Distance { get; set; }
    }
}
