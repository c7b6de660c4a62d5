using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability.Calculation.Levenberg;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Search of free (Spencer) slip planes in the steps of CalculationSequence. The genetic step
    /// moves each point of the first slip plane of the model towards the matching point of the
    /// last one, the ends along the surface; with a single slip plane it calculates that plane. The
    /// Levenberg-Marquardt step moves the ends along the surface and the inner points up and down.
    /// </summary>
    public class GeneticAlgorithmFreePlaneCalculation : SlidingCurvesProcessor, IFittingCalculation
    {
        private readonly List<SearchAlgorithm> calculationSequence = new List<SearchAlgorithm> { SearchAlgorithm.Genetic };
        private readonly IList<SlipPlane> slipPlanes;
        private List<Point2D> levenbergMarquardtStart;

        public GeneticAlgorithmFreePlaneCalculation(StabilityModel stabilityModel)
        {
            slipPlanes = stabilityModel.SlipPlanes;
        }

        /// <summary>
        /// The steps run in order: SearchAlgorithm.Genetic or SearchAlgorithm.LevenbergMarquardt.
        /// </summary>
        public List<SearchAlgorithm> CalculationSequence
        {
            get { return calculationSequence; }
        }

        /// <summary>
        /// True when the Levenberg-Marquardt step starts from the first slip plane of the model
        /// rather than from the minimum of the steps before it.
        /// </summary>
        public bool IsLMCalculation { get; set; }

        /// <summary>
        /// The safety factor of the start plane of the Levenberg-Marquardt step with its ends moved
        /// by the first and last parameter along the surface and its inner points raised by the
        /// others; double.MaxValue for an invalid plane.
        /// </summary>
        public double[] ComputeFittingResult(double[] parameters)
        {
            var points = levenbergMarquardtStart.Select((p, i) => new Point2D(p.X, p.Y + parameters[i])).ToList();
            points[0] = new Point2D(levenbergMarquardtStart[0].X + parameters[0], 0);
            points[points.Count - 1] = new Point2D(levenbergMarquardtStart[points.Count - 1].X + parameters[points.Count - 1], 0);
            return new[] { EvaluatePlane(points) };
        }

        protected override void Search()
        {
            if (slipPlanes.Count == 0 || slipPlanes[0].Points.Count < 2)
            {
                return;
            }
            foreach (SearchAlgorithm step in calculationSequence)
            {
                switch (step)
                {
                    case SearchAlgorithm.Genetic:
                        IList<GeometryPoint> last = slipPlanes[slipPlanes.Count - 1].Points;
                        SearchBetweenPlanes(slipPlanes[0].Points, last.Count > 1 ? last : slipPlanes[0].Points);
                        break;
                    case SearchAlgorithm.LevenbergMarquardt:
                        var minimum = MinimumCurve as SlidingPlane;
                        levenbergMarquardtStart = !IsLMCalculation && minimum != null
                                                      ? minimum.SpencerSlipPlane
                                                      : slipPlanes[0].Points.Select(p => new Point2D(p.X, p.Z)).ToList();
                        try
                        {
                            new LevenbergMarquardtSolver(this, StabilityModel.LevenbergMarquardtOptions).Minimize(new double[levenbergMarquardtStart.Count]);
                        }
                        catch (LevenbergMarquardtException exception)
                        {
                            LogManager.Add(new LogMessage(LogMessageType.Warning, this, exception.Message));
                        }
                        break;
                    default:
                        throw new NotImplementedException("Free plane search " + step);
                }
            }
        }

        private void SearchBetweenPlanes(IList<GeometryPoint> upper, IList<GeometryPoint> lower)
        {
            if (ReferenceEquals(upper, lower))
            {
                EvaluatePlane(upper.Select(p => new Point2D(p.X, p.Z)).ToList());
                return;
            }
            List<double> fractions = GetLengthFractions(upper);
            var opposite = fractions.Select(f => GetPointAtFraction(lower, f)).ToList();
            var geneticAlgorithm = new GeneticAlgorithm(StabilityModel.GeneticAlgorithmOptions);
            geneticAlgorithm.Minimize(upper.Count, genes => EvaluatePlane(upper.Select((p, i) => new Point2D(
                p.X + genes[i] * (opposite[i].X - p.X),
                p.Z + genes[i] * (opposite[i].Y - p.Z))).ToList()));
        }

        /// <summary>
        /// Puts both ends on the surface and calculates the plane; double.MaxValue when its points
        /// do not run strictly from left to right.
        /// </summary>
        private double EvaluatePlane(List<Point2D> points)
        {
            GeometryPointString surface = StabilityModel.SurfaceLine2.Geometry;
            points[0].Y = surface.GetZAtX(points[0].X);
            points[points.Count - 1].Y = surface.GetZAtX(points[points.Count - 1].X);
            for (int i = 1; i < points.Count; i++)
            {
                if (points[i].X <= points[i - 1].X)
                {
                    return double.MaxValue;
                }
            }
            var plane = new SlidingPlane { SpencerSlipPlane = points };
            plane.MaximumSliceWidth = StabilityModel.MaximumSliceWidth;
            return Evaluate(plane);
        }

        /// <summary>
        /// The position of each point as a fraction of the length along the points.
        /// </summary>
        private static List<double> GetLengthFractions(IList<GeometryPoint> points)
        {
            var lengths = new List<double> { 0 };
            for (int i = 1; i < points.Count; i++)
            {
                lengths.Add(lengths[i - 1] + Distance(points[i - 1], points[i]));
            }
            double total = lengths[lengths.Count - 1];
            return lengths.Select(l => total > 0 ? l / total : 0).ToList();
        }

        private static Point2D GetPointAtFraction(IList<GeometryPoint> points, double fraction)
        {
            List<double> fractions = GetLengthFractions(points);
            for (int i = 1; i < points.Count; i++)
            {
                if (fraction <= fractions[i] || i == points.Count - 1)
                {
                    double span = fractions[i] - fractions[i - 1];
                    double part = span > 0 ? Math.Min(1, (fraction - fractions[i - 1]) / span) : 0;
                    return new Point2D(points[i - 1].X + part * (points[i].X - points[i - 1].X),
                                       points[i - 1].Z + part * (points[i].Z - points[i - 1].Z));
                }
            }
            return new Point2D(points[0].X, points[0].Z);
        }

        private static double Distance(GeometryPoint first, GeometryPoint second)
        {
            return Math.Sqrt((second.X - first.X) * (second.X - first.X) + (second.Z - first.Z) * (second.Z - first.Z));
        }
    }
}
