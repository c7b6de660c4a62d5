using System.Collections.Generic;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A soil profile, 1D or 2D: its name and the preconsolidation stresses measured in it.
    /// </summary>
    public abstract class SoilProfile
    {
        private readonly List<PreConsolidationStress> preconsolidationStresses = new List<PreConsolidationStress>();

        public string Name { get; set; }

        public List<PreConsolidationStress> PreconsolidationStresses
        {
            get { return preconsolidationStresses; }
        }
    }
}
