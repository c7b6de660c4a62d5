using System.Collections;
using Quarovan.Standard;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A layer of a soil profile: its soil and whether it carries groundwater (an aquifer). The
    /// choices of its properties, e.g. the soils it can have, come from the domain provider.
    /// </summary>
    public abstract class SoilLayer : IDomain
    {
        /// <summary>
        /// The model that gives the choices, e.g. the stability model with its soils.
        /// </summary>
        public static IDomain DomainProvider { get; set; }

        public Soil Soil { get; set; }

        public bool IsAquifer { get; set; }

        public ICollection GetDomain(string property)
        {
            return DomainProvider != null ? DomainProvider.GetDomain(property) : null;
        }
    }
}
