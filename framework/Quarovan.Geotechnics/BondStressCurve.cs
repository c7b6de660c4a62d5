using System.Collections.Generic;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The bond stress between soil and a reinforcement against the normal stress.
    /// </summary>
    public class BondStressCurve
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public List<BondStress> BondStresses { get; } = new List<BondStress>();
    }

    public class BondStress
    {
        public double Sigma { get; set; }

        public double Tau { get; set; }
    }
}
