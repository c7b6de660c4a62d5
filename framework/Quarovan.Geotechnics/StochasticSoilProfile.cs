using System;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A soil profile of a stochastic soil model with the probability that it occurs.
    /// </summary>
    public class StochasticSoilProfile : ICloneable
    {
        public SoilProfile Profile { get; set; }

        public double Probability { get; set; }

        /// <summary>
        /// A copy with its own probability that shares the profile.
        /// </summary>
        public object Clone()
        {
            return new StochasticSoilProfile { Profile = Profile, Probability = Probability };
        }
    }
}
