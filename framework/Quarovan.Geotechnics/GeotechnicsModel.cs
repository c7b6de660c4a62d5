using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The water data of a model: the waternet in use on the model's geometry.
    /// </summary>
    public class GeotechnicsModel : IDisposable, IGeometryModel
    {
        private long headLineCounter = 1;
        private long waternetLineCounter = 1;

        public GeotechnicsModel()
        {
            CurrentWaternet = new Waternet();
            Waternets.Add(CurrentWaternet);
        }

        /// <summary>
        /// The waternets of the model, one per water level; the current one is among them.
        /// </summary>
        public List<Waternet> Waternets { get; } = new List<Waternet>();

        public GeometryData Geometry { get; set; }

        public Waternet CurrentWaternet { get; set; }

        /// <summary>
        /// Whether the external water level is shown for input.
        /// </summary>
        public bool IsExternalWaterLevelVisible { get; set; }

        /// <summary>
        /// Whether a reliability calculation uses all waternets with their water levels.
        /// </summary>
        public bool UseWaterData { get; set; }

        /// <summary>
        /// The design water level, exceeded with ExceedingFrequency.
        /// </summary>
        public double DesignLevel { get; set; }

        /// <summary>
        /// The rise of the water level for each tenfold lower exceeding frequency.
        /// </summary>
        public double DecimateHeight { get; set; }

        public ExeedingFrequency ExceedingFrequency { get; set; }

        /// <summary>
        /// Makes the water line of the kind (a <see cref="GeotechnicsType"/>) through the points
        /// the user clicked in the geometry editor: the phreatic line of the current waternet, a
        /// head line, or a waternet line that takes its head from the phreatic line. True when the
        /// kind is a water line.
        /// </summary>
        public bool CreateGeometryObject(object insertType, List<Point3D> points)
        {
            if (!(insertType is GeotechnicsType) || points.Count < 2)
            {
                return false;
            }
            switch ((GeotechnicsType)insertType)
            {
                case GeotechnicsType.Phreatic:
                    DataEventPublisher.BeforeChange(CurrentWaternet, "PhreaticLine");
                    CurrentWaternet.PhreaticLine = Fill(new PhreaticLine { Name = "Phreatic line" }, points);
                    DataEventPublisher.AfterChange(CurrentWaternet, "PhreaticLine");
                    break;
                case GeotechnicsType.HeadLine:
                    CurrentWaternet.HeadLineList.Add(Fill(new HeadLine { Name = "Head line " + headLineCounter++ }, points));
                    DataEventPublisher.DataListModified(CurrentWaternet.HeadLineList);
                    break;
                case GeotechnicsType.Waternet:
                    var line = Fill(new WaternetLine { Name = "Waternet line " + waternetLineCounter++ }, points);
                    line.HeadLine = CurrentWaternet.PhreaticLine;
                    CurrentWaternet.AddWaternetLine(line);
                    DataEventPublisher.DataListModified(CurrentWaternet.WaternetLineList);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Sets the numbers given to new head lines and waternet lines past those in use.
        /// </summary>
        public void UpdateCounters()
        {
            headLineCounter = CurrentWaternet.HeadLineList.Count + 1;
            waternetLineCounter = CurrentWaternet.WaternetLineList.Count + 1;
        }

        /// <summary>
        /// Names the head lines and waternet lines of the current waternet 1, 2, ... again.
        /// </summary>
        public void RenumberGeometryObjects()
        {
            headLineCounter = Renumber(CurrentWaternet.HeadLineList, "Head line");
            waternetLineCounter = Renumber(CurrentWaternet.WaternetLineList, "Waternet line");
        }

        private static long Renumber(IEnumerable<GeometryPointString> lines, string prefix)
        {
            long counter = 1;
            foreach (GeometryPointString line in lines)
            {
                line.Name = prefix + " " + counter++;
                DataEventPublisher.Changed(line);
            }
            return counter;
        }

        private static T Fill<T>(T line, List<Point3D> points) where T : GeometryPointString
        {
            foreach (Point3D point in points)
            {
                line.Points.Add(new GeometryPoint(point.X, point.Y, point.Z));
            }
            return line;
        }

        /// <summary>
        /// Lets go of the geometry.
        /// </summary>
        public void Dispose()
        {
            Geometry = null;
        }
    }
}
