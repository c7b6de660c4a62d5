using System;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics.GeotechnicalGeometry;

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
        public void Dispose()
        {
            characteristicPoints.Clear();
            Geometry.Points.Clear();
        }
    }
}
