/*
 * A GeometryPointString whose Points override only returns the base list. ToString gives localized
 * display text looked up by its runtime type.
 */
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Standard.Language;

namespace Quarovan.WTIStability
{
    public class RestProfile : GeometryPointString
    {
        public override IList<GeometryPoint> Points
        {
            get
            {
                return base.Points;
            }
        }

        public override string ToString()
        {
            return LocalizationManager.GetTranslatedText(GetType(), "RestProfile");
        }
    }
}
