using System;
using Quarovan.Geographic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;

namespace Quarovan.DeltaModel
{
    /// <summary>
    /// A place along a dike with its surface line and the hydraulic conditions in front of it.
    /// </summary>
    public class DikeLocation : IGeographic, IDisposable
    {
        public string Name { get; set; }

        public SurfaceLine2 SchematizedSurfaceLine { get; set; } = new SurfaceLine2();

        /// <summary>
        /// The points of the schematized surface line.
        /// </summary>
        public LocalizedGeometryPointString SurfaceLine
        {
            get { return SchematizedSurfaceLine.Geometry; }
        }

        public WaveZone WaveZone { get; } = new WaveZone();

        public HydraulicBoundary HydraulicBoundary1 { get; set; }

        public HydraulicBoundary HydraulicBoundary2 { get; set; }

        /// <summary>
        /// A location holds no subscriptions or other resources, so there is nothing to release;
        /// its surface line may be shared and is left as it is.
        /// </summary>
        public virtual void Dispose()
        {
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
