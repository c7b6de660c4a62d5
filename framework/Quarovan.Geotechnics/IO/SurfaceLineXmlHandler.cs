using System;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics.GeotechnicalGeometry;
using Quarovan.Standard.IO.Xml;

namespace Quarovan.Geotechnics.IO
{
    /// <summary>
    /// Repairs each surface line read from a file: a characteristic point that lies where a point of
    /// the line's geometry lies is put on that geometry point, so moving the point moves both.
    /// </summary>
    public class SurfaceLineXmlHandler : IXmlHandler
    {
        public bool CanHandle(Type type, string property)
        {
            return false;
        }

        public bool CanHandle(Type type)
        {
            return typeof(SurfaceLine2).IsAssignableFrom(type);
        }

        public Type GetFormerPropertyType(Type type, string property)
        {
            return null;
        }

        public void Handle(object target, string property, object value, object[] objects)
        {
        }

        public void HandleObject(object target, object value)
        {
            var surfaceLine = value as SurfaceLine2;
            if (surfaceLine == null || surfaceLine.Geometry == null)
            {
                return;
            }
            foreach (CharacteristicPoint characteristicPoint in surfaceLine.CharacteristicPoints.Where(c => c.GeometryPoint != null))
            {
                GeometryPoint onLine = surfaceLine.Geometry.Points.FirstOrDefault(p => p.LocationEquals(characteristicPoint.GeometryPoint));
                if (onLine != null)
                {
                    characteristicPoint.GeometryPoint = onLine;
                }
            }
        }

        public void SetVersion(string version)
        {
        }

        public void Upgrade(object[] target)
        {
        }
    }
}
