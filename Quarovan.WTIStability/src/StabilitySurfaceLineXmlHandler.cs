using System;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Standard.IO.Xml;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Reads the surface line of older files, which stored it on the model as a plain point
    /// string ("SurfaceLine"); its points become those of the model's SurfaceLine2.
    /// </summary>
    public class StabilitySurfaceLineXmlHandler : IXmlHandler
    {
        private const string FormerProperty = "SurfaceLine";

        public bool CanHandle(Type type, string property)
        {
            // Only the former SurfaceLine property of StabilityModel is taken over.
            // CanHandle(Type) is always false, so no whole type is handled here.
            return type == typeof(StabilityModel) && property == FormerProperty;
        }

        public bool CanHandle(Type type)
        {
            return false;
        }

        public Type GetFormerPropertyType(Type type, string property)
        {
            // This tells the reader to read the old property as a GeometryPointString before
            // Handle receives it.
            return CanHandle(type, property) ? typeof(GeometryPointString) : null;
        }

        public void Handle(object target, string property, object value, object[] objects)
        {
            var model = target as StabilityModel;
            var surfaceLine = value as GeometryPointString;
            // Any other target or value is ignored, and the model is left unchanged.
            if (model == null || surfaceLine == null)
            {
                return;
            }
            // The old points replace the existing ones rather than adding to them. Null points are
            // skipped, and each point is copied, so the model shares no point with the value read.
            GeometryPointString geometry = model.SurfaceLine2.Geometry;
            geometry.Points.Clear();
            foreach (GeometryPoint point in surfaceLine.Points.Where(p => p != null))
            {
                geometry.Points.Add(new GeometryPoint(point.X, point.Y, point.Z));
            }
        }

        public void HandleObject(object target, object value)
        {
        }

        public void SetVersion(string version)
        {
        }

        public void Upgrade(object[] target)
        {
        }
    }
}
