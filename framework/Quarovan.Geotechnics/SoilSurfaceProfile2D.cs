using System;
using System.Collections.Generic;
using Quarovan.Geometry;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A 2D soil profile with the surface line and dike embankment material of its location. A 2D
    /// profile has its own surface, so its layers are those of the profile.
    /// </summary>
    public class SoilSurfaceProfile2D : ICloneable, IDisposable
    {
        public GeometryPointString SurfaceLine { get; set; }

        public SoilProfile2D SoilProfile2D { get; set; }

        public Soil DikeEmbankmentMaterial { get; set; }

        public List<SoilLayer2D> Surfaces
        {
            get { return SoilProfile2D != null ? SoilProfile2D.Surfaces : new List<SoilLayer2D>(); }
        }

        public object Clone()
        {
            return new SoilSurfaceProfile2D { SurfaceLine = SurfaceLine, SoilProfile2D = SoilProfile2D, DikeEmbankmentMaterial = DikeEmbankmentMaterial };
        }

        /// <summary>
        /// The profile is the location's, not this object's, so it is left as it is.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
