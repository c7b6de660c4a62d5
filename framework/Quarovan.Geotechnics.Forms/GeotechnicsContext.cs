using System.Collections;
using System.Collections.Generic;
using Quarovan.Geotechnics;
using Quarovan.Standard;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// The context of the geotechnical views: with a soil filter chosen, only the soil members of
    /// that filter are shown. Derived contexts give the filters and their members.
    /// </summary>
    public class GeotechnicsContext : Context
    {
        /// <summary>
        /// The filter the user chose for the soil members; null shows them all.
        /// </summary>
        public object SoilUserFilter { get; set; }

        public override bool? IsVisible(object source, string member)
        {
            if (source is Soil && SoilUserFilter != null)
            {
                HashSet<string> members = GetFilteredProperties(SoilUserFilter);
                if (members != null && !members.Contains(member))
                {
                    return false;
                }
            }
            return base.IsVisible(source, member);
        }

        /// <summary>
        /// The soil members the filter shows; null shows them all.
        /// </summary>
        protected virtual HashSet<string> GetFilteredProperties(object soilUserFilter)
        {
            return null;
        }

        /// <summary>
        /// The filters the user can choose from.
        /// </summary>
        protected virtual ICollection GetSoilUserFilters()
        {
            return new object[0];
        }
    }
}
