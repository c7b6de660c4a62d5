using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Prepares the data that every slip plane of a calculation shares. After the Set* calls,
    /// StartPreProcessing collects the changing points (where surface, layers or water lines
    /// change course or cross) and cuts the cross section at their x into interpolation columns,
    /// inside which all data vary linearly; slices read their stresses from these columns.
    /// </summary>
    public class PreProcesStabilityCalculation
    {
        /// <summary>
        /// Columns narrower than this are merged with their neighbour, because their help verticals
        /// (rounded to 0.001 m) would coincide.
        /// </summary>
        private const double MinimumColumnWidth = 0.01;

        private readonly List<InterpolationColumn> columns = new List<InterpolationColumn>();
        private readonly List<UniformLoad> uniformLoads = new List<UniformLoad>();
        private readonly List<GeometryPoint> changingPoints = new List<GeometryPoint>();
        private readonly List<KeyValuePair<SoilLayer2D, PreConsolidationStress>> preConsolidationStresses = new List<KeyValuePair<SoilLayer2D, PreConsolidationStress>>();
        private List<PreConsolidationStress> preConsolidationStressList = new List<PreConsolidationStress>();
        private List<MultiplicationFactorOnCPhiForUplift> multiplicationFactors = new List<MultiplicationFactorOnCPhiForUplift>();
        private DegreeofConsolidationMatrix consolidationMatrix = new DegreeofConsolidationMatrix();
        private SlipPlaneConstraints slipPlaneConstraints;

        public PreProcesStabilityCalculation()
        {
            PreconsolidationStressModelFactor = 1.0;
        }

        /// <summary>
        /// The model factor by which measured preconsolidation stresses are divided.
        /// </summary>
        public double PreconsolidationStressModelFactor { get; set; }

        /// <summary>
        /// The loads of the calculation: a copy of the model's list, so loads added here (the
        /// default traffic load) do not reach the model.
        /// </summary>
        public List<UniformLoad> UniformLoads
        {
            get { return uniformLoads; }
        }

        /// <summary>
        /// The points, sorted by x, where the geometry or the pore pressures change course: points
        /// of the surface, the layers, the phreatic and waternet lines, their crossings and the
        /// ends of the loads. Slices get a wall at those that lie in the sliding mass.
        /// </summary>
        public List<GeometryPoint> ChangingPoints
        {
            get { return changingPoints; }
        }

        public SoilProfile2D Profile2D { get; private set; }

        public Waternet Waternet { get; private set; }

        public SurfaceLine2 SurfaceLine { get; private set; }

        public void SetSoilProfile2D(SoilProfile2D profile)
        {
            Profile2D = profile;
        }

        public void SetPreConsolidationStress(List<PreConsolidationStress> stresses)
        {
            preConsolidationStressList = stresses ?? new List<PreConsolidationStress>();
        }

        public void SetMultiplicationFactorOnCPhi(List<MultiplicationFactorOnCPhiForUplift> factors)
        {
            multiplicationFactors = (factors ?? new List<MultiplicationFactorOnCPhiForUplift>()).OrderBy(f => f.UpliftFactor).ToList();
        }

        public void SetWaternet(Waternet waternet)
        {
            Waternet = waternet;
        }

        public void SetSurfaceLine(SurfaceLine2 surfaceLine)
        {
            SurfaceLine = surfaceLine;
        }

        public void SetDegreeOfConsolidationLoads(DegreeofConsolidationMatrix matrix)
        {
            consolidationMatrix = matrix ?? new DegreeofConsolidationMatrix();
        }

        public void SetUniformLoads(List<UniformLoad> loads)
        {
            uniformLoads.Clear();
            if (loads != null)
            {
                uniformLoads.AddRange(loads);
            }
        }

        /// <summary>
        /// Kept with the prepared data; the slip plane validators apply the constraints.
        /// </summary>
        public void SetSlipPlaneConstraints(SlipPlaneConstraints constraints)
        {
            slipPlaneConstraints = constraints;
        }

        /// <summary>
        /// Builds the changing points and the interpolation columns from the data set before;
        /// profile, waternet and surface line are required. Columns cover the x range shared by
        /// the surface line and the soil profile.
        /// </summary>
        public void StartPreProcessing()
        {
            if (Profile2D == null || Waternet == null || SurfaceLine == null)
            {
                throw new InvalidOperationException("Soil profile, waternet and surface line must be set before preprocessing.");
            }

            DetermineChangingPoints();
            AssignPreConsolidationStressesToLayers();

            List<GeometryPoint> profilePoints = Profile2D.Surfaces.Where(l => l.GeometrySurface != null)
                                                         .SelectMany(l => l.GeometrySurface.OuterLoop.Points).ToList();
            double xMin = Math.Max(SurfaceLine.Geometry.GetMinX(), profilePoints.Min(p => p.X));
            double xMax = Math.Min(SurfaceLine.Geometry.GetMaxX(), profilePoints.Max(p => p.X));

            var boundaries = new List<double> { xMin, xMax };
            boundaries.AddRange(changingPoints.Select(p => p.X));
            boundaries.AddRange(Waternet.HeadLineList.SelectMany(l => l.Points).Select(p => p.X));
            List<double> columnEdges = MergeCloseValues(boundaries.Where(x => x >= xMin && x <= xMax));
            columnEdges[columnEdges.Count - 1] = xMax;

            columns.Clear();
            for (int i = 0; i < columnEdges.Count - 1; i++)
            {
                var column = new InterpolationColumn { XLeft = columnEdges[i], XRight = columnEdges[i + 1] };
                column.CreateHelpVerticals(Profile2D);
                column.AddColumnData(Waternet, null, uniformLoads);
                column.CreateAreas(Profile2D, Waternet, null, consolidationMatrix);
                column.DetermineColumnData();
                column.XIsInColumn(0.5 * (column.XLeft + column.XRight));
                column.FillPointsWithData(Waternet);
                columns.Add(column);
            }
        }

        /// <summary>
        /// The column holding x, with its interpolation factor set for x; on a column edge the
        /// left column. Null outside the columns.
        /// </summary>
        public InterpolationColumn GetColumnAtX(double x)
        {
            int low = 0;
            int high = columns.Count - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                InterpolationColumn column = columns[middle];
                if (x < column.XLeft)
                {
                    high = middle - 1;
                }
                else if (x > column.XRight)
                {
                    low = middle + 1;
                }
                else
                {
                    if (middle > 0 && columns[middle - 1].XIsInColumn(x))
                    {
                        return columns[middle - 1];
                    }
                    column.XIsInColumn(x);
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// The measured preconsolidation stress at x, divided by the model factor: linear in x
        /// between the stress points in the given layer (level beyond the outer ones); the points
        /// of all layers when the layer has none. NaN without any stress points.
        /// </summary>
        public double GetPreConsolidationStress(double x, SoilLayer2D layer)
        {
            List<KeyValuePair<SoilLayer2D, PreConsolidationStress>> points = preConsolidationStresses.Where(p => p.Key == layer).ToList();
            if (points.Count == 0)
            {
                points = preConsolidationStresses;
            }
            if (points.Count == 0)
            {
                return double.NaN;
            }
            List<PreConsolidationStress> sorted = points.Select(p => p.Value).OrderBy(p => p.X).ToList();
            double stress = sorted[sorted.Count - 1].StressValue;
            if (x <= sorted[0].X)
            {
                stress = sorted[0].StressValue;
            }
            else
            {
                for (int i = 0; i < sorted.Count - 1; i++)
                {
                    if (x <= sorted[i + 1].X)
                    {
                        stress = HelpFunctions.LinInpolY(sorted[i].X, sorted[i].StressValue, sorted[i + 1].X, sorted[i + 1].StressValue, x);
                        break;
                    }
                }
            }
            return stress / PreconsolidationStressModelFactor;
        }

        /// <summary>
        /// The factor on cohesion and tan(phi) at the uplift factor (total vertical stress over
        /// pore pressure), linear between the entries of the table and level beyond them; 1
        /// without a table.
        /// </summary>
        public double GetMultiplicationFactorOnCPhi(double upliftFactor)
        {
            if (multiplicationFactors.Count == 0)
            {
                return 1.0;
            }
            if (upliftFactor <= multiplicationFactors[0].UpliftFactor)
            {
                return multiplicationFactors[0].MultiplicationFactor;
            }
            for (int i = 0; i < multiplicationFactors.Count - 1; i++)
            {
                MultiplicationFactorOnCPhiForUplift lower = multiplicationFactors[i];
                MultiplicationFactorOnCPhiForUplift upper = multiplicationFactors[i + 1];
                if (upliftFactor <= upper.UpliftFactor)
                {
                    return HelpFunctions.LinInpolY(lower.UpliftFactor, lower.MultiplicationFactor, upper.UpliftFactor, upper.MultiplicationFactor, upliftFactor);
                }
            }
            return multiplicationFactors[multiplicationFactors.Count - 1].MultiplicationFactor;
        }

        private void DetermineChangingPoints()
        {
            var lines = new List<GeometryPointString> { SurfaceLine.Geometry };
            if (Waternet.PhreaticLine != null)
            {
                lines.Add(Waternet.PhreaticLine);
            }
            lines.AddRange(Waternet.WaternetLineList);
            List<GeometryPointString> loops = Profile2D.Surfaces.Where(l => l.GeometrySurface != null)
                                                       .Select(l => (GeometryPointString) l.GeometrySurface.OuterLoop).ToList();

            var points = new List<GeometryPoint>();
            foreach (GeometryPointString line in lines.Concat(loops))
            {
                points.AddRange(line.Points.Where(p => !double.IsNaN(p.X) && !double.IsNaN(p.Z)));
            }
            for (int i = 0; i < lines.Count; i++)
            {
                foreach (GeometryPointString other in lines.Skip(i + 1).Concat(loops))
                {
                    points.AddRange(lines[i].IntersectionXzPointsWithGeometryString(other));
                }
            }
            foreach (UniformLoad load in uniformLoads)
            {
                points.Add(new GeometryPoint(load.XStart, 0.0, SurfaceLine.Geometry.GetZAtX(load.XStart)));
                points.Add(new GeometryPoint(load.XEnd, 0.0, SurfaceLine.Geometry.GetZAtX(load.XEnd)));
            }

            changingPoints.Clear();
            foreach (GeometryPoint point in points.OrderBy(p => p.X).ThenBy(p => p.Z))
            {
                if (!changingPoints.Any(p => p.LocationEquals(point, 0.001)))
                {
                    changingPoints.Add(new GeometryPoint(point.X, 0.0, point.Z));
                }
            }
        }

        private void AssignPreConsolidationStressesToLayers()
        {
            preConsolidationStresses.Clear();
            foreach (PreConsolidationStress stress in preConsolidationStressList)
            {
                SoilLayer2D layer = Profile2D.GetSoilLayer(new GeometryPoint(stress.X, 0.0, stress.Z));
                preConsolidationStresses.Add(new KeyValuePair<SoilLayer2D, PreConsolidationStress>(layer, stress));
            }
        }

        /// <summary>
        /// The values in ascending order, each at least MinimumColumnWidth above the one before.
        /// </summary>
        private static List<double> MergeCloseValues(IEnumerable<double> values)
        {
            var result = new List<double>();
            foreach (double value in values.OrderBy(v => v))
            {
                if (result.Count == 0 || value - result[result.Count - 1] >= MinimumColumnWidth)
                {
                    result.Add(value);
                }
            }
            return result;
        }
    }
}
