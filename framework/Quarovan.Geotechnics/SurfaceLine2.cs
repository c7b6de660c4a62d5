using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics.GeotechnicalGeometry;
using Quarovan.Geotechnics.Mechanisms;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The ground surface of a dike cross section with its characteristic points.
    /// </summary>
    public class SurfaceLine2 : IDisposable
    {
        private readonly CharacteristicPointSet characteristicPoints = new CharacteristicPointSet();

        public SurfaceLine2()
        {
            Geometry = new LocalizedGeometryPointString();
        }

        public string Name { get; set; }

        public LocalizedGeometryPointString Geometry { get; set; }

        public CharacteristicPointSet CharacteristicPoints
        {
            get { return characteristicPoints; }
        }

        /// <summary>
        /// Annotates point with the type, replacing the point the type had. When the geometry must
        /// contain the point, the geometry point at the same location is used, or the point is
        /// inserted into the geometry in x order.
        /// </summary>
        public void AddCharacteristicPoint(GeometryPoint point, CharacteristicPointType characteristicPointType)
        {
            GeometryPoint annotatedPoint = point;
            if (characteristicPoints.GeometryMustContainPoint && !double.IsNaN(point.X) && !double.IsNaN(point.Z))
            {
                annotatedPoint = Geometry.Points.FirstOrDefault(p => p.LocationEquals(point));
                if (annotatedPoint == null)
                {
                    int index = 0;
                    while (index < Geometry.Points.Count && !(Geometry.Points[index].X > point.X))
                    {
                        index++;
                    }
                    Geometry.Points.Insert(index, point);
                    annotatedPoint = point;
                }
            }

            CharacteristicPoint existing = characteristicPoints.Find(cp => cp.CharacteristicPointType == characteristicPointType);
            if (existing != null)
            {
                existing.GeometryPoint = annotatedPoint;
            }
            else
            {
                characteristicPoints.Add(new CharacteristicPoint(annotatedPoint, characteristicPointType));
            }
        }

        /// <summary>
        /// Orders the geometry points by x.
        /// </summary>
        public void SortPoints()
        {
            Geometry.SortPointsByXAscending();
        }

        /// <summary>
        /// Drops the characteristic points and the geometry points, which releases the points this
        /// line owns.
        /// </summary>
        /// <summary>
        /// Copies this line into the target in place: its name, copies of its points, and the
        /// characteristic points that the mechanisms use, placed on the copied points.
        /// </summary>
        public void FullDeepClone(SurfaceLine2 target, IEnumerable<Mechanism> mechanisms)
        {
            target.Name = Name;
            target.CharacteristicPoints.Clear();
            target.Geometry.Points.Clear();
            foreach (GeometryPoint point in Geometry.Points)
            {
                target.Geometry.Points.Add(new GeometryPoint(point.X, point.Y, point.Z));
            }
            foreach (CharacteristicPoint characteristicPoint in characteristicPoints)
            {
                if (!MechanismSupport.IsPointTypeOfMechanisms(characteristicPoint.CharacteristicPointType, mechanisms))
                {
                    continue;
                }
                GeometryPoint point = characteristicPoint.GeometryPoint;
                int index = Geometry.Points.IndexOf(point);
                GeometryPoint copy = index >= 0 ? target.Geometry.Points[index] : new GeometryPoint(point.X, point.Y, point.Z);
                target.CharacteristicPoints.Add(new CharacteristicPoint(copy, characteristicPoint.CharacteristicPointType));
            }
        }

        /// <summary>
        /// The line holds no resources of its own. Its geometry may be shared with other lines (a
        /// dike location ties its lines to one point string), so the points are left as they are.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
