using System.Collections.Generic;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The soil profiles that may occur at a location, each with its probability.
    /// </summary>
    public class StochasticSoilModel
    {
        public List<StochasticSoilProfile> StochasticSoilProfiles { get; } = new List<StochasticSoilProfile>();
    }
}
