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
            return false;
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
        }

        public void SetVersion(string version)
        {
        }

        /// <summary>
        /// Repairs the surface lines among the objects read, once reading has finished.
        /// </summary>
        public void Upgrade(object[] target)
        {
            foreach (SurfaceLine2 surfaceLine in target.OfType<SurfaceLine2>().Where(s => s.Geometry != null))
            {
                foreach (CharacteristicPoint characteristicPoint in surfaceLine.CharacteristicPoints.Where(c => c.GeometryPoint != null))
                {
                    GeometryPoint onLine = surfaceLine.Geometry.Points.FirstOrDefault(p => p.LocationEquals(characteristicPoint.GeometryPoint));
                    if (onLine != null)
                    {
                        characteristicPoint.GeometryPoint = onLine;
                    }
                }
            }
        }
    }
}
