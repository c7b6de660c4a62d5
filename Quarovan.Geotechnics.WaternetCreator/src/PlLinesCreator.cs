/*
 * Builds the phreatic line (PL1) and the head lines PL2, PL3 and PL4 as x–z polylines across a
 * dike cross-section. Its inputs are a Location's surface-line characteristic points, its river
 * and polder water levels, its soil profile and its leakage lengths. CreateAllPLLines loops over
 * every PLLineType and dispatches through CreatePLLineByExpertKnowledge to one builder per line
 * type. Builders store results in shared fields: PL1 goes into phreaticLine and PL2 into Pl2. The
 * PL3/PL4 uplift steps (DetermineMaxHead, the PL2-or-PL1 intersection) read those fields, so PL1
 * must be set on the same instance before PL3/PL4 are built. PL3/PL4 heads decay exponentially
 * from the river-side crest towards PL2 and are capped wherever the soil above the aquifer would
 * be lifted. PL1 is then clamped between polder level and just below the surface, and bent around
 * non-water-retaining objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard.Extensions;

namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// Created exemplary PLLines based on expert knowledge for a hydraulic load
    /// </summary>
    public class PlLinesCreator
    {
        /// <summary>
        /// Uplift factor at which upward water pressure just balances the weight of the soil above
        /// the aquifer. AdjustLineAccordingToTRWUplift lowers the head back to this factor wherever
        /// the computed factor falls below it.
        /// </summary>
        private const double cUpliftFactorEquilibrium = 1; 

        /// <summary>
        /// General tolerance of 0.001. It is used by Equal, by the x searches in
        /// FindIndexOfPointInGeometryPointStringWithXCoordinate, by the collinearity test in
        /// RemoveRedundantPoints, as the EnsurePointAtX snap distance, and as the crest tolerance
        /// when accepting a river-side intersection.
        /// </summary>
        private const double cEpsilon = 0.001;

        // offset for intersectionpoint with nonwaterretainingobject
        private const double cOffsetPhreaticLineBelowSurface = 0.01;

        /// <summary>
        /// Rounds computed PL1 levels to 6 decimals, so levels derived from water levels and
        /// offsets compare stably against surface-line values.
        /// </summary>
        private const int cRoundDecimals = 6;

        /// <summary>
        /// Head of the last built PL3/PL4 at 20 m inward of the polder-side dike toe. Both uplift
        /// adjusters use it only when no uplift is found. It holds whatever the most recent PL3 or
        /// PL4 build wrote.
        /// </summary>
        private double HeadAtDikeToePolderPlus20M;
        /// <summary>
        /// Head of the last built PL3/PL4 at the last x of the geometry. Like the field above, it
        /// is overwritten on every PL3/PL4 build and read by the uplift adjusters.
        /// </summary>
        private double HeadAtEndOfGeometry;
        /// <summary>
        /// PL2 as last built by CreatePLLine2ByExpertKnowledgeFor1DGeometry, possibly with no
        /// points. When non-null, intersections and end heads use the straight analytical PL2 from
        /// CalculateHeadPl2AtX. When null, they fall back to the polyline in phreaticLine.
        /// </summary>
        private GeometryPointString Pl2;
        /// <summary>
        /// PL1 as last built, or the location's local PL1. DetermineMaxHead, the oblique-line
        /// intersection and the end-of-line fallback all read it, so it must be set before any
        /// PL3/PL4 uplift work runs.
        /// </summary>
        private GeometryPointString phreaticLine;
        /// <summary>
        /// Per-line output of the uplift adjustment. ClearOutputValuesForPl3_4 resets these to
        /// double.MaxValue, and UpdateOutputValuesForPl3_4 overwrites them with the values of its
        /// latest call.
        /// </summary>
        private double pl3HeadAdjusted;
        private double pl3LocationXMinUplift;
        private double pl3MinUplift;

        /// <summary>
        /// PL4 counterparts of the PL3 output fields. They are reset and updated by the same two
        /// methods.
        /// </summary>
        private double pl4HeadAdjusted;
        private double pl4LocationXMinUplift;
        private double pl4MinUplift;
        /// <summary>
        /// Maps surface x to uplift factor for PL3. It stays null until ClearOutputValuesForPl3_4
        /// runs for PL3.
        /// </summary>
        private Dictionary<double, double> upliftValuesPl3;

        /// <summary>
        /// Maps surface x to uplift factor for PL4. It stays null until ClearOutputValuesForPl3_4
        /// runs for PL4.
        /// </summary>
        private Dictionary<double, double> upliftValuesPl4;

        /// <summary>
        /// Lower bound applied to uplift-adjusted heads in AdjustLineAccordingToTRWUplift, through
        /// Math.Max.
        /// </summary>
        private double waterLevelPolder;
        #region Properties

        /// <summary>
        /// Indicates if the oven dry unit weight is used
        /// </summary>
        public bool IsUseOvenDryUnitWeight { get; set; }

        /// <summary>
        /// Indicates the soil geometry type [1Layer/2Layer]
        /// </summary>
        public SoilGeometryType SoilGeometryType { get; set; }

        /// <summary>
        /// The name of the data structure(2D-geometry) that describes the soil
        /// </summary>
        public string SoilGeometry2DName { get; set; }

        /// <summary>
        /// In case of a 2 Layer geometry this material is used for the upper layer
        /// </summary>
        public Soil DikeEmbankmentMaterial { get; set; }

        /// <summary>
        /// Value of head at end of PLLine 2 (outwards)
        /// </summary>
        public double? HeadInPLLine2 { get; set; }

        /// <summary>
        /// The value that is used instead of 999.0 to presentent a missing value
        /// </summary>
        public double GaugeMissVal { get; set; }

        /// <summary>
        /// Read-only views of the uplift output fields. They return double.MaxValue after a reset
        /// with no later update.
        /// </summary>
        public double Pl3HeadAdjusted { get {return pl3HeadAdjusted; } }
        public double Pl3LocationXMinUplift { get {return pl3LocationXMinUplift;} }
        public double Pl4HeadAdjusted { get { return pl4HeadAdjusted; } }
        public double Pl4LocationXMinUplift { get {return pl4LocationXMinUplift;} }
        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public PlLinesCreator()
        {
            // The only initialisation is choosing water weight rather than oven-dry unit weight
            // for uplift calculations.
            InitPLLinesCreator();
        }

        /// <summary>
        /// Selects which river level PL1 starts from. True uses WaterLevelRiver and the high-level
        /// builder; false uses WaterLevelRiverLow and the low-level builder. Ringtoets Wti2017 uses
        /// its own inside-dike builder whichever way this is set.
        /// </summary>
        public bool Inwards { get; set; }

        /// <summary>
        /// Creates all PLLines 1..4
        /// Inputdata is taken from location
        /// </summary>
        /// <param name="location">Object containing the locationdata</param>
        /// <returns>Criteria object of return function</returns>
        public Dictionary<PLLineType, GeometryPointString> CreateAllPLLines(Location location)
        {
            // Only the three listed creation methods fill the dictionary. For any other method it
            // stays empty, so the PL1 lookup below throws KeyNotFoundException.
            Dictionary<PLLineType, GeometryPointString> allPlLines = new Dictionary<PLLineType, GeometryPointString>();
            switch (location.PlLineCreationMethod)
            {
                case PlLineCreationMethod.ExpertKnowledgeRrd:
                case PlLineCreationMethod.ExpertKnowledgeLinearInDike:
                case PlLineCreationMethod.RingtoetsWti2017:
                    allPlLines = CreateAllPLLinesWithExpertKnowledge(location);
                    break;
            }

            // PL1 is rejected unless LineHelper.IsXAscending accepts its points, because later
            // x-based lookups such as GetZAtX assume an x-ordered line.
            if (!LineHelper.IsXAscending(allPlLines[PLLineType.PL1].Points))
            {
                string criteria = "PLLine 1 not an X-ascending polyline";
                throw new Exception(criteria);
            }

            return allPlLines;
        }

        /// <summary>
        /// Construct a particular phreatic line using the input data
        /// </summary>
        /// <param name="plLineType">The phreatic line type</param>
        /// <param name="location">The data structure containing the locationdata</param>
        /// <returns>the phreaticlin</returns>
        public GeometryPointString CreatePLLineByExpertKnowledge(PLLineType plLineType, Location location)
        {
            // Any PLLineType outside the four handled cases leaves null, which is returned
            // unchanged.
            GeometryPointString plLine = null;
            switch (plLineType)
            {
                case PLLineType.PL1:
                    plLine = CreatePLLine1ByExpertKnowledge(location);
                    break;
                case PLLineType.PL2:
                    plLine = CreatePLLine2ByExpertKnowledge(location);
                    break;
                case PLLineType.PL3:
                    plLine = CreatePLLine3ByExpertKnowledge(location);
                    break;
                case PLLineType.PL4:
                    plLine = CreatePLLine4ByExpertKnowledge(location);
                    break;
            }

            if (plLine != null)
            {
                // Points closer than 0.0001 are merged after building. The builders can add the
                // same characteristic x twice, for example a crest point and an intersection that
                // lands on it.
                LineHelper.DeleteCoinsidingPoints(plLine.Points, 0.0001);
            }

            return plLine;
        }

        /// <summary>
        /// Method to create the phreaticline 2
        /// </summary>
        /// <param name="location">Object with the location input values</param>
        /// <returns>The constructed phreaticline</returns>
        public GeometryPointString CreatePLLine2ByExpertKnowledge(Location location)
        {
            GeometryPointString plLine = null;

            // No PL2 is made when the penetration length is zero or the outward head is NaN. An
            // empty line is returned, not null, and the Pl2 field keeps its previous value in this
            // branch.
            if ((location.PenetrationLength.AlmostEquals(0.0)) || (double.IsNaN(location.HeadInPLLine2Outwards)))
            {
                plLine = new GeometryPointString();
            }
            else
            {
                plLine = CreatePLLine2ByExpertKnowledgeFor1DGeometry(location);
            }
            return plLine;
        }

        /// <summary>
        /// Method to create the phreatic line 3
        /// </summary>
        /// <param name="location">Location to base the PL3 on</param>
        /// <returns>Phreatic line 3</returns>
        public GeometryPointString CreatePLLine3ByExpertKnowledge(Location location)
        {
            // Under Ringtoets Wti2017, the two clay-subsoil scenarios get the analytic leakage
            // line. Clay-on-sand gets the simple polyline. Any other scenario, such as
            // SandDikeOnSand, falls through to null.
            if (location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
            {
                switch (location.DikeSoilScenario)
                {
                    case DikeSoilScenario.ClayDikeOnClay:
                    case DikeSoilScenario.SandDikeOnClay:
                        return CreatePLLine3Or4ForRingtoetsWti2017ForDikesOnClay(location.HeadInPLLine3, PLLineType.PL3,
                            location);
                    case DikeSoilScenario.ClayDikeOnSand:
                        return createPLLine3ClayDikeOnSandForRingtoetsWti2017Method(location);
                }
            }
            else
            {
                // For the other creation methods, both clay-subsoil scenarios use the exponential
                // expert-knowledge line, and clay-on-sand reuses the Ringtoets polyline.
                switch (location.DikeSoilScenario)
                {
                    case DikeSoilScenario.ClayDikeOnClay:
                        return CreatePLLine3Or4ByExpertKnowledge(location.HeadInPLLine3, PLLineType.PL3, location);
                    case DikeSoilScenario.SandDikeOnClay:
                        return CreatePLLine3Or4ByExpertKnowledge(location.HeadInPLLine3, PLLineType.PL3, location);
                    case DikeSoilScenario.ClayDikeOnSand:
                        return createPLLine3ClayDikeOnSandForRingtoetsWti2017Method(location);
                }
            }

            // Reached only for scenarios not listed in either switch.
            return null;
        }

        /// <summary>
        /// Method to create the phreaticline 4
        /// </summary>
        /// <param name="location">Object containing the location data</param>
        /// <returns>The constructed phreatic line</returns>
        public GeometryPointString CreatePLLine4ByExpertKnowledge(Location location)
        {
            // PL4 is built under Ringtoets only for clay subsoil and is null otherwise. For every
            // other creation method it is built regardless of scenario.
            if (location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
            {
                switch (location.DikeSoilScenario)
                {
                    case DikeSoilScenario.ClayDikeOnClay:
                    case DikeSoilScenario.SandDikeOnClay:
                        return CreatePLLine3Or4ForRingtoetsWti2017ForDikesOnClay(location.HeadInPLLine4, PLLineType.PL4,
                            location);
                }
            }
            else
            {
                // PL4 uses HeadInPLLine4 and the PL4 leakage lengths selected inside the shared
                // builder. Its aquifer is the in-between aquifer (see GetRelevantAquiferLayer).
                return CreatePLLine3Or4ByExpertKnowledge(location.HeadInPLLine4, PLLineType.PL4, location);
            }

            return null;
        }

        /// <summary>
        /// Builds a PL3 that holds river level up to the river-side crest, drops straight to the
        /// polder-side toe at surface level, and continues on that slope down to polder level. From
        /// there it runs horizontally to the largest surface x.
        /// </summary>
        public GeometryPointString CreatePLLine3ClayDikeOnSand(Location location)
        {
            double level = location.WaterLevelRiver;

            var waterLevelAtDikeTopRiver = new GeometryPoint(
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).X,
                0, level);

            var dikeToeAtPolder =
                new GeometryPoint(location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X,
                0,
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).Z);

            // Points are added in increasing x, assuming the first surface point lies river-side
            // of the crest and the toe lies before the polder-level point.
            var pl3 = new GeometryPointString();

            // Always start at the first point of the surfaceline
            double firstPoint =
                (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).First().X;
            // The start x comes from surface points whose X is not NaN. double.Equals, unlike ==,
            // treats NaN as equal to NaN, so that filter does drop NaN x values.
            pl3.Points.Add(new GeometryPoint(firstPoint, 0, level));
            pl3.Points.Add(waterLevelAtDikeTopRiver);
            pl3.Points.Add(dikeToeAtPolder);

            // This slope is dx per dz, the inverse of a gradient, so multiplying a height
            // difference by it gives a horizontal distance. Example: crest x=10 at level 5, toe
            // x=30 at z=1 gives (10−30)/(5−1) = −5.
            var slope = (waterLevelAtDikeTopRiver.X - dikeToeAtPolder.X) / (waterLevelAtDikeTopRiver.Z - dikeToeAtPolder.Z);

            // Horizontal distance from the toe to where the extended slope reaches polder level.
            // Example continued with polder level 0: (0−1)·(−5) = 5, so the point lands at x=35.
            var a = (location.WaterLevelPolder - dikeToeAtPolder.Z)*slope;

            pl3.Points.Add(new GeometryPoint(dikeToeAtPolder.X + a, 0, location.WaterLevelPolder));

            // End at the last point of the surfaceline
            double lastPoint = (from p in location.Surfaceline.Geometry.Points select p.X).Max();

            // The end x is the maximum x over all surface points, taken without the NaN filter
            // used for the start point.
            pl3.Points.Add(new GeometryPoint(lastPoint, 0, location.WaterLevelPolder));
            pl3.CondensePoints();

            return pl3;
        }

        /// <summary>
        /// Get upliftforce values for PLLine 4
        /// </summary>
        /// <returns>Key-Value collection of PLLine 4 uplift values</returns>
        public Dictionary<double, double> GetUpliftOutputValuesPl4()
        {
            // Returns the live dictionary, not a copy. It is null until a PL4 uplift reset has
            // run.
            return upliftValuesPl4;
        }

        /// <summary>
        /// Get upliftforce values for PLLine 3
        /// </summary>
        /// <returns>Key-Value collection of PLLine 3 uplift values</returns>
        public Dictionary<double, double> GetUpliftOutputValuesPl3()
        {
            return upliftValuesPl3;
        }

        /// <summary>
        /// True when the point's location equals any of the four non-water-retaining-object
        /// characteristic points. The low-river-level Rrd builder uses this to avoid placing
        /// phreatic points under them.
        /// </summary>
        public bool IsNonWaterRetainingObjectPoint(GeometryPoint point, SurfaceLine2 surfaceline)
        {
            return point.LocationEquals(surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide))
                || point.LocationEquals(surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectEndLeftSide))
                || point.LocationEquals(surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectBeginRightSide))
                || point.LocationEquals(surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectEndRightSide))
                ;
        }

        /// <summary>
        /// Same intersection as DetermineIntersectionBetweenTaludRiverSideAndWaterLevel, returned
        /// as a fresh point with y=0, or null when there is none.
        /// </summary>
        public GeometryPoint DetermineIntersectionBetweenWaterLevelAndDike(double waterLevelRiver, SurfaceLine2 surfaceline)
        {
            GeometryPoint intersectPoint = DetermineIntersectionBetweenTaludRiverSideAndWaterLevel(waterLevelRiver, surfaceline);
            if (intersectPoint != null)
            {
                return new GeometryPoint(intersectPoint.X, 0, intersectPoint.Z);
            }
            return null;
        }

        /// <summary>
        /// Finds where a horizontal level meets the surface line on the river side. It throws when
        /// the level is above the river-side crest, and returns null when the crossing lies beyond
        /// the crest.
        /// </summary>
        public GeometryPoint DetermineIntersectionBetweenTaludRiverSideAndWaterLevel(double level, SurfaceLine2 surfaceline)
        {
            var waterLevelLine = new Line();
            // The horizontal line over the outside-to-inside surface range is built here but not
            // used for the intersection below, which uses GetXAtZ instead.
            double xBeginsurfaceline = surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelOutside).X;
            double xEndsurfaceline = surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside).X;
            waterLevelLine.CreateHorizontalZLine(xBeginsurfaceline, xEndsurfaceline, level);

            // Checked before searching, so a river level above the crest throws rather than
            // returning null.
            ThrowWhenWaterLevelAboveDike(level, surfaceline);

            var riverSlope = new GeometryPointString();
            // Copies only points with a real x, using the NaN-aware Equals filter, so GetXAtZ does
            // not run over NaN coordinates.
            riverSlope.Points.AddRange(from p in surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p);
            // double.MinValue is passed as the second argument of GetXAtZ.
            double xIntersection = riverSlope.GetXAtZ(level, double.MinValue);
            // The crossing is accepted only up to the river-side crest plus cEpsilon. A crossing
            // further inward means the level met the polder slope, so null is returned.
            if (xIntersection <= (surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).X + cEpsilon))
            {
                return new GeometryPoint(xIntersection, 0, level);
            }

            return null;
        }

        /// <summary>
        /// Determination of the intersiction point between an oblique line and a phreaticline (1 or 2)
        /// The first point and the slope of the oblique line are the input.
        /// </summary>
        /// <param name="firstPointOfObliqueLine">First point of the obleval line</param>
        /// <param name="slopeOfObliqueLine">slope of the oblique line</param>
        /// <param name="location">Input Data</param>
        /// <returns>The geometry point of the intersiction. Null if no intersection has been found or defined</returns>
        public GeometryPoint DetermineIntersectionBetweenPl2Or1AndFinalSlope100OfPl3(GeometryPoint firstPointOfObliqueLine,
            double slopeOfObliqueLine,
            Location location)
        {
            var obliqueLine = new Line();
            // Points the oblique line towards PL2. If the start point is above PL2 at its x, the
            // line falls by 1/slope per metre inward; otherwise it rises. Example: slope 100,
            // start at z=2 above PL2 gives z=1 at 100 m further inward.
            double factor = CalculateHeadPl2AtX(location, firstPointOfObliqueLine.X) < firstPointOfObliqueLine.Z
                ? -1.0
                : 1.0;
            // The line is extended 10000 m each way, so it spans any realistic profile and the
            // crossing test only fails when the lines truly do not meet.
            double xBegin = firstPointOfObliqueLine.X - 10000.0;
            double zBegin = firstPointOfObliqueLine.Z + factor*((xBegin - firstPointOfObliqueLine.X)/slopeOfObliqueLine);
            double xEnd = firstPointOfObliqueLine.X + 10000.0;
            double zEnd = firstPointOfObliqueLine.Z + factor*((xEnd - firstPointOfObliqueLine.X)/slopeOfObliqueLine);
            obliqueLine.SetBeginAndEndPoints(
                new GeometryPoint(xBegin, 0, zBegin),
                new GeometryPoint(xEnd, 0, zEnd)
                );

            var horizontalLinePl2 = new Line();
            // With Pl2 set, even to an empty polyline, PL2 is taken as the straight analytic line
            // from CalculateHeadPl2AtX. Otherwise the oblique line is tested against each PL1
            // segment inward of the start point, and the first crossing wins.
            if (Pl2 != null)
            {
                xBegin = firstPointOfObliqueLine.X - 10000.0;
                xEnd = firstPointOfObliqueLine.X + 10000.0;
                double zbegin = CalculateHeadPl2AtX(location, xBegin);
                double zend = CalculateHeadPl2AtX(location, xEnd);
                horizontalLinePl2.SetBeginAndEndPoints(
                    new GeometryPoint(xBegin, 0, zbegin),
                    new GeometryPoint(xEnd, 0, zend)
                    );
                GeometryPoint intersectPoint = LineHelper.GetIntersectPoint(horizontalLinePl2, obliqueLine,
                    PointType.Cross);
                if (!Double.IsNaN(intersectPoint.X))
                {
                    return new GeometryPoint(intersectPoint.X, 0, intersectPoint.Z);
                }
            }
            else
            {
                // GetPart limits the PL1 search to the stretch from the start x to 10000 m inward,
                // so crossings river-side of the start are ignored.
                GeometryPointString plLine = phreaticLine.GetPart(firstPointOfObliqueLine.X,
                    firstPointOfObliqueLine.X + 10000.0);
                for (int i = 0; i < plLine.Points.Count - 1; i++)
                {
                    horizontalLinePl2 = new Line(plLine[i], plLine[i + 1]);
                    GeometryPoint intersectPoint = LineHelper.GetIntersectPoint(horizontalLinePl2, obliqueLine,
                        PointType.Cross);
                    if (!Double.IsNaN(intersectPoint.X))
                    {
                        return new GeometryPoint(intersectPoint.X, 0, intersectPoint.Z);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Compares with an absolute tolerance of cEpsilon (0.001). Example: 1.0004 and 1.0 are
        /// equal, 1.002 and 1.0 are not.
        /// </summary>
        public static bool Equal(double aValue1, double aValue2)
        {
            // If they are equal anyway, just return True.
            if (Math.Abs(aValue1 - aValue2) < cEpsilon)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Method used for costruction phreaticline 1
        /// </summary>
        /// <param name="location">Object with the location input values</param>
        /// <returns>Phreaticline1</returns>
        public GeometryPointString CreatePLLine1ByExpertKnowledge(Location location)
        {
            GeometryPoint dikeTopAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            GeometryPoint dikeTopAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);

            // first point of the surfaceline
            double xfirstPoint = (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) orderby p.X select p).First().X;

            // The first x is taken after ordering by x, unlike most other first-point lookups in
            // this class, which take the first point in list order.
            var pl1 = new GeometryPointString();

            // High river level for inward calculations, low river level otherwise. It is then
            // raised to the river bottom when it is not NaN.
            double waterLevelSurfaceLine = Inwards ? location.WaterLevelRiver : location.WaterLevelRiverLow;
            // EnsureWaterLevelIsAboveRiverBottom returns NaN only for NaN input, so this test only
            // skips the correction when the level itself is NaN.
            if (!double.IsNaN(EnsureWaterLevelIsAboveRiverBottom(waterLevelSurfaceLine, location.Surfaceline)))
            {
                waterLevelSurfaceLine = EnsureWaterLevelIsAboveRiverBottom(waterLevelSurfaceLine, location.Surfaceline);
            }

            pl1.Points.Add(new GeometryPoint(xfirstPoint, 0, waterLevelSurfaceLine));
            GeometryPoint intersectBetweenRiverTaludAndSurfaceLine = null;
            // River-side crossing of the start level with the dike. It is null when the crossing
            // lies beyond the crest, and the call throws when the level is above the crest.
            intersectBetweenRiverTaludAndSurfaceLine = DetermineIntersectionBetweenWaterLevelAndDike(waterLevelSurfaceLine, location.Surfaceline);

            if (intersectBetweenRiverTaludAndSurfaceLine == null)
            {
                string criteria = "DetermineIntersectionBetweenWaterLevelAndDike failed";
                throw new Exception(criteria);
            }

            // Avoids adding the crossing twice when it coincides with the start point under the
            // list's Contains comparison.
            if (!pl1.Points.Contains(intersectBetweenRiverTaludAndSurfaceLine))
            {
                pl1.Points.Add(intersectBetweenRiverTaludAndSurfaceLine);
            }

            // One of three inside-dike builders extends PL1 from the river crossing. Ringtoets
            // Wti2017 wins over Inwards; otherwise high or low river level is chosen by Inwards.
            if (location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
            {
                CreatePhreaticLineSegmentsInsideDikeForRingtoetsWti2017(pl1, location);
            }

            else if (Inwards)
            {
                CreatePhreaticLineSegmentsInsideDikeForHighRiverLevel(pl1, location);
            }
            else
            {
                CreatePhreaticLineSegmentsInsideDikeForLowRiverLevel(pl1, intersectBetweenRiverTaludAndSurfaceLine.Z, location);
            }

            if (location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
            {
                CreatePhreaticLineSegmentsInShoulderAndPolderForRingtoetsWti2017(pl1, location);
            }
            else
            {
                CreatePhreaticLineSegmentsInShoulderAndPolder(pl1, location);
            }

            // The order matters. The points are condensed first; then any point below polder level
            // is raised to polder level; then any stretch above the surface is pushed 0.01 below
            // it. Raising can push points above the surface, so the surface check comes last.
            pl1.CondensePoints();

            // Mutates z in place. No PL1 point stays below WaterLevelPolder.
            ValidatePhreaticAboveWaterLevelPolder(pl1, location);
            // Inserts points just below the surface wherever a PL1 segment crosses above the
            // surface, beyond the second PL1 point.
            ValidatePhreaticLineBelowDike(pl1, location);

            // Ringtoets Wti2017 enforces minimum PL1 levels at the crest. A point is added at the
            // crest x at the higher of the current level and the location minimum, and the line is
            // re-sorted so GetZAtX stays valid.
            if (location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
            {
                pl1.CondensePoints();
                pl1.SortPointsByXAscending();
                // The level is read after sorting, because GetZAtX on the PL1 polyline is
                // evaluated here.
                double levelAtDikeTopRiver = pl1.GetZAtX(dikeTopAtRiver.X);
                double restrictedLevelAtDikeTopRiver = Math.Max(levelAtDikeTopRiver,
                    location.MinimumLevelPhreaticLineAtDikeTopRiver);
                pl1.Points.Add(new GeometryPoint(dikeTopAtRiver.X, 0,
                    restrictedLevelAtDikeTopRiver));
                pl1.SortPointsByXAscending();
                // Sand-dike scenarios with default offsets also get the minimum level enforced at
                // the polder-side crest.
                if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay ||
                    location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand)
                {
                    if (location.UseDefaultOffsets)
                    {
                        double levelAtDikeTopPolder = pl1.GetZAtX(dikeTopAtPolder.X);
                        double restrictedLevelAtDikeTopPolder = Math.Max(levelAtDikeTopPolder,
                            location.MinimumLevelPhreaticLineAtDikeTopPolder);
                        pl1.Points.Add(new GeometryPoint(dikeTopAtPolder.X, 0,
                            restrictedLevelAtDikeTopPolder));
                        pl1.SortPointsByXAscending();
                    }
                }

                // Raising crest points can lift PL1 above the surface again, so the below-surface
                // check is repeated.
                ValidatePhreaticLineBelowDike(pl1, location);
            }

            // Non-water-retaining objects are handled last, after all clamping, because the
            // adaptation deliberately places points relative to the surface and to crossings with
            // the finished line.
            AdaptPL1ForNonWaterRetainingObject(pl1, location);
            pl1.CondensePoints();
            // Stored for the PL3/PL4 uplift steps, which read phreaticLine rather than the
            // returned object.
            phreaticLine = pl1;
            return pl1;
        }

        /// <summary>
        /// Raises a river level to the surface level at the outside point. Example: bottom −2 and
        /// level −3 give −2. NaN is returned unchanged.
        /// </summary>
        public double EnsureWaterLevelIsAboveRiverBottom(double riverLevel, SurfaceLine2 surfaceline)
        {
            if (!double.IsNaN(riverLevel))
            {
                double bottomRiver = surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelOutside).Z;
                riverLevel = Math.Max(bottomRiver, riverLevel);
            }

            return riverLevel;
        }

        /// <summary>
        /// Get innerdike toe
        /// </summary>
        /// <param name="surfaceline">Surfaceline with dike toe</param>
        /// <returns>Geometry point of dike toe</returns>
        public GeometryPoint GetDikeToeInward(SurfaceLine2 surfaceline)
        {
            // The shoulder base inside, when defined, counts as the inward toe; otherwise the
            // polder-side dike toe is used.
            return surfaceline.IsDefined(CharacteristicPointType.ShoulderBaseInside)
                    ? surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseInside)
                    : surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
        }

        /// <summary>
        /// Calculates the z value for a given x value on a straight line
        /// </summary>
        /// <param name="x"></param>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <returns>The z value</returns>
        public double DetermineZValueAtX(double x, double x1, double x2, double z1, double z2)
        {
            // Straight-line interpolation, and extrapolation outside the range. Example: (0,1) to
            // (10,3) at x=5 gives 2. Equal x1 and x2 divide by zero and give an infinite or NaN
            // result.
            double slope = (z2 - z1)/(x2 - x1);
            return slope*(x - x1) + z1;
        }

        /// <summary>
        /// Initializing PLLines Creator
        /// </summary>
        private void InitPLLinesCreator()
        {
            IsUseOvenDryUnitWeight = false; // Use WaterWeight
        }

        /// <summary>
        /// Method for the creation of all PLLines 1..4 based on EK
        /// </summary>
        /// <param name="location">Location object with the Location input</param>
        /// <returns>PLLinesSet containing the PLLines 1..4</returns>
        private Dictionary<PLLineType, GeometryPointString> CreateAllPLLinesWithExpertKnowledge(Location location)
        {
            // Builds one line per enum value of PLLineType through the same dispatcher used for
            // single lines.
            var PLLines = new Dictionary<PLLineType, GeometryPointString>();
            // A local PL1 is used only when it has at least two points. A one-point or empty local
            // line is ignored, and PL1 is computed.
            bool isLocalPL1 = location != null && location.LocalXzpl1Line != null && location.LocalXzpl1Line.Points.Count > 1;
            foreach (PLLineType plLineType in Enum.GetValues(typeof(PLLineType)))
            {

                // The local PL1 is also stored in phreaticLine, so PL3/PL4 uplift checks built
                // later in this loop use it just as they would a computed PL1.
                if (plLineType == PLLineType.PL1 && isLocalPL1)
                {
                    PLLines[plLineType] = location.LocalXzpl1Line;
                    phreaticLine = location.LocalXzpl1Line;
                }
                else
                {
                    PLLines[plLineType] = CreatePLLineByExpertKnowledge(plLineType, location);
                }
            }

            return PLLines;
        }

        private SoilProfile1D GetSoilProfileBelowPoint(SoilProfile2D soilProfile2D, double xCoordinate)
        {
            return soilProfile2D.GetSoilProfile1D(xCoordinate);
        }

        /// <summary>
        /// Method used for costruction phreaticline 2
        /// </summary>
        /// <param name="location">Object with the location input values</param>
        /// <returns>Phreaticline 2</returns>
        private GeometryPointString CreatePLLine2ByExpertKnowledgeFor1DGeometry(Location location)
        {
            var pl2 = new GeometryPointString();
            // The profile is taken under the polder-side crest from the 2D profile when one
            // exists, else the location's 1D profile is used. A null result leaves PL2 empty.
            SoilProfile1D actualSoilProfile = (location.SoilProfile2D != null)
                    ? GetSoilProfileBelowPoint(location.SoilProfile2D,
                        location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X)
                    : location.SoilProfile1D;



            if (actualSoilProfile != null)
            {
                // fill pl2
                IList<SoilLayer1D> aquifers = actualSoilProfile.GetAquiferLayers();

                // A profile without any aquifer is an error here, not an empty PL2.
                if (aquifers.Count == 0)
                {
                    string criteria = "Soil profile contains no aquifer layers.";
                    throw new Exception(criteria);
                }
                if ((location.PenetrationLength > 0) && (aquifers.Count > 0))
                {
                    // Selects layers whose top lies above the bottom aquifer's top and, when an
                    // in-between aquifer exists, below that aquifer's top. These are the layers
                    // between the two aquifers.
                    var subsoilongehorst = actualSoilProfile.Layers.Cast<SoilLayer1D>()
                        .Where(
                            layer => ((actualSoilProfile.InBetweenAquiferLayer == null ||
                                       layer.TopLevel < actualSoilProfile.InBetweenAquiferLayer.TopLevel
                                       )
                                      && layer.TopLevel > actualSoilProfile.BottomAquiferLayer.TopLevel)
                        ).ToList();

                    // With no layer in that band, PL2 stays empty.
                    if (subsoilongehorst.Count > 0)
                    {
                        // PL2 exists only when the penetration reaches no higher than the top of
                        // the first selected layer in the profile's layer order. Example: bottom
                        // aquifer top −10 and penetration 2 give −8; a first layer top of −5 lets
                        // PL2 be built.
                        double penetrationLevel = actualSoilProfile.BottomAquiferLayer.TopLevel + location.PenetrationLength;
                        if (penetrationLevel <= subsoilongehorst.First().TopLevel)
                        {
                            // PL2 is a straight two-point line from the first to the last surface
                            // x, running from the corrected outward head to the corrected inward
                            // head.
                            pl2.Points.Add(new GeometryPoint(
                                (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).First().X,
                                0,
                                location.CorrectedHeadInPLLine2Outwards));
                            pl2.Points.Add(new GeometryPoint(
                                (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X,
                                0,
                                location.CorrectedHeadInPLLine2Inwards));
                        }
                    }
                }
            }
            // Stored even when empty. From here on, a non-null Pl2 switches later intersection and
            // end-head calculations to the analytic PL2.
            Pl2 = pl2;
            return pl2;
        }

        /// <summary>
        /// Creates the PL3 for a Ringtoets Wti 2017 approach of clay dikes on sand soil.
        /// </summary>
        /// <param name="location">Location to base the PL3 on</param>
        /// <returns>The PL3 for the given location</returns>
        private GeometryPointString createPLLine3ClayDikeOnSandForRingtoetsWti2017Method(Location location)
        {
            // Builds a simple PL3 for clay dikes on sand. It holds river level from the first
            // surface x to the river-side toe, then drops straight to the polder-side toe at
            // surface level, then follows straight to the last surface point at its surface level.
            var pl3 = new GeometryPointString();

            if (!location.Surfaceline.HasAnnotation(CharacteristicPointType.DikeToeAtRiver))
            {
                throw new Exception("Characteristic point \"dike toe at river\" is not defined.");
            }

            // Start at the first point of the surfaceline at river level
            var firstPoint = new GeometryPoint
            {
                X = (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).First().X,
                Z = location.WaterLevelRiver
            };
            // Only X and Z are set, so Y keeps GeometryPoint's default.
            pl3.Points.Add(firstPoint);

            // River level is held horizontally up to the river-side dike toe.
            var dikeToeAtRiverPoint = new GeometryPoint
            {
                X = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).X,
                Z = location.WaterLevelRiver
            };
            pl3.Points.Add(dikeToeAtRiverPoint);

            // At the polder-side toe the head equals the surface level.
            var dikeToeAtPolderPoint = new GeometryPoint
            {
                X = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X,
                Z = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).Z
            };
            pl3.Points.Add(dikeToeAtPolderPoint);

            // End at the last point of the surfaceline
            var lastPoint = new GeometryPoint
            {
                X = (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X,
                Z = (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().Z
            };
            // The end point is the last non-NaN surface point in list order, with its own surface
            // z, not the polder level.
            pl3.Points.Add(lastPoint);

            pl3.CondensePoints();

            return pl3;
        }

        /// <summary>
        /// Creates the PL3 or PL4 based on expert knowledge.
        /// </summary>
        /// <param name="headValue">The head at the river side</param>
        /// <param name="plLineType">The phreatic line type</param>
        /// <param name="location">The location input</param>
        /// <returns>The PL3 or PL4 for the given location</returns>
        private GeometryPointString CreatePLLine3Or4ByExpertKnowledge(double headValue, PLLineType plLineType, Location location)
        {
            // Builds PL3 or PL4 as in expert knowledge. The head is constant from the first x to
            // the river-side toe. Inward of the river-side crest it is PL2 plus an excess that
            // decays as exp(−distance/leakage length). Optionally it is capped for uplift.
            var pl3 = new GeometryPointString();

            GeometryPoint topAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            GeometryPoint dikeToeAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver);
            GeometryPoint topAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            GeometryPoint dikeToeAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);

            if (!location.Surfaceline.HasAnnotation(CharacteristicPointType.DikeToeAtRiver))
            {
                throw new Exception("Characteristic point \"dike toe at river\" is not defined.");
            }

            // The profile is taken under the river-side toe, where the aquifer is assumed to
            // receive the river head.
            SoilProfile1D actualSoilProfile = (location.SoilProfile2D != null)
                    ? GetSoilProfileBelowPoint(location.SoilProfile2D, dikeToeAtRiver.X)
                    : location.SoilProfile1D;
            if (actualSoilProfile == null)
            {
                throw new Exception("No soil profile is present.");
            }
            // fill pl3

            SoilLayer1D relevantAquiferLayer = GetRelevantAquiferLayer(plLineType, actualSoilProfile, location);

            // Both PL3 and PL4 test the PL3 inward leakage length for NaN here, although PL4 then
            // uses its own leakage lengths. If the test fails, the returned line is empty.
            if ((relevantAquiferLayer != null) && !double.IsNaN(location.LeakageLengthInwardsPl3))
            {
                double head1 = 0.0;
                double head2 = 0.0;
                double xbegin =
                    (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).First().X;
                double xend =
                    (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X;
                // ho is the PL2 head at the first x. If it is NaN, ho and head1 fall back to
                // polder level and head2 stays 0, giving a flat PL2 at polder level.
                double ho = location.CorrectedHeadInPLLine2Outwards;
                if (double.IsNaN(ho))
                {
                    ho = location.WaterLevelPolder;
                    head1 = location.WaterLevelPolder;
                }
                else
                {
                    // head2 is the PL2 gradient per metre, and head1 is the PL2 head at the
                    // river-side crest. Example: ho=2, inward 0, xbegin=0, xend=100 gives −0.02
                    // per m; a crest at x=40 gives 1.2.
                    head2 = (ho - location.CorrectedHeadInPLLine2Inwards)/(xbegin - xend);
                    head1 = ho + (head2*(topAtRiver.X - xbegin));
                }

                // If no average river level is given, the outward PL2 head is used, so only the
                // river level above it raises the crest head.
                double waterLevelRiverAverage = (!double.IsNaN(location.WaterLevelRiverAverage))
                    ? location.WaterLevelRiverAverage
                    : ho;

                double variable2a = 0.0;
                double lout = 0.0;
                double lin = 0.0;

                if (plLineType == PLLineType.PL3)
                {
                    lout = location.LeakageLengthOutwardsPl3;
                    lin = location.LeakageLengthInwardsPl3;
                }
                else
                {
                    lout = location.LeakageLengthOutwardsPl4;
                    lin = location.LeakageLengthInwardsPl4;
                }

                // The crest head is PL2 plus the river rise above average, scaled by
                // 1/(1+lout/lin). Example: river 5, average 1, lout=lin, head1 1.2 gives 4/2+1.2 =
                // 3.2.
                variable2a = (location.WaterLevelRiver - waterLevelRiverAverage)/(1 + (lout/lin)) + head1;

                // This excess over PL2 at the crest is what decays inward. At a distance d from
                // the crest the head is PL2(x)+deltaHead1·e^(−d/lin). Example: excess 2, lin 50, d
                // 25 gives about 1.21 above PL2.
                double deltaHead1 = variable2a - head1;
                // These two points hold the outside head constant from the profile start to the
                // river-side toe.
                pl3.Points.Add(new GeometryPoint(xbegin, 0, headValue));
                pl3.Points.Add(new GeometryPoint(dikeToeAtRiver.X, 0, headValue));
                pl3.Points.Add(new GeometryPoint(topAtRiver.X, 0, variable2a));
                double dh = topAtPolder.X - xbegin;
                double head = ho + (head2*dh);

                double dl = topAtPolder.X - topAtRiver.X;

                // Decay evaluated at the polder-side crest. The PL2 part uses the same linear
                // gradient from xbegin.
                double head3 = ((deltaHead1*Math.Pow(Math.E, -dl/lin))) + head;
                pl3.Points.Add(new GeometryPoint(topAtPolder.X, 0, head3));
                dh = dikeToeAtPolder.X - xbegin;
                head = ho + (head2*dh);
                dl = dikeToeAtPolder.X - topAtRiver.X;
                head3 = ((deltaHead1*Math.Pow(Math.E, -dl/lin))) + head;
                pl3.Points.Add(new GeometryPoint(dikeToeAtPolder.X, 0, head3));

                // Evaluated 20 m inward of the polder-side toe and stored for the no-uplift branch
                // of AdjustLineDueToUplift. Unlike the Ringtoets builder, this x is not limited to
                // the end of the geometry.
                double XMaxHeadRange = dikeToeAtPolder.X + 20; // zonodig x=xcoordinaatteen na teen polderzijde
                dh = XMaxHeadRange - xbegin;
                head = ho + (head2*dh);
                dl = XMaxHeadRange - topAtRiver.X;
                HeadAtDikeToePolderPlus20M = ((deltaHead1*Math.Pow(Math.E, -dl/lin))) + head;

                dh = xend - xbegin;
                head = ho + (head2*dh);
                dl = xend - topAtRiver.X;
                // Stored together with the 20 m value. The no-uplift branch interpolates linearly
                // between the two.
                HeadAtEndOfGeometry = ((deltaHead1*Math.Pow(Math.E, -dl/lin))) + head;

                // Adds a point for every surface point inward of the current last point, using the
                // same decay formula. This gives the uplift scan a densely sampled line.
                AddtailOfPnLine(xbegin, topAtRiver.X, location, pl3, deltaHead1, ho, head2, lin);

                // The uplift adjustment works on a copy without points whose X or Z is NaN. The
                // adjusted copy is returned, and the unadjusted line only when the copy would be
                // empty.
                if (location.AdjustPl3And4ForUplift)
                {
                    var output5 = new GeometryPointString();

                    IEnumerable<GeometryPoint> plLine = pl3.Points.Where(p => (!double.IsNaN(p.X) && (!double.IsNaN(p.Z))));
                    if (plLine.Any())
                    {
                        output5.Points.AddRange(plLine);
                        AdjustLineDueToUplift(output5, plLineType, location);

                        output5.CondensePoints();
                        return output5;
                    }
                }
            }
            pl3.CondensePoints();

            return pl3;
        }

        /// <summary>
        /// Creates the PL3 for a Ringtoets Wti 2017 approach of clay dikes on clay soil
        /// and sand dikes on clay soils.
        /// </summary>
        /// <param name="headOutside"> </param>
        /// <param name="plLineType"> </param>
        /// <param name="location"> </param>
        /// <returns>The PL3 for the given location</returns>
        private GeometryPointString CreatePLLine3Or4ForRingtoetsWti2017ForDikesOnClay(double headOutside,
            PLLineType plLineType,
            Location location)
        {
            // Builds PL3 or PL4 for Ringtoets Wti2017 on clay subsoil. The head is constant to the
            // river-side toe and comes from CalculateHeadPL3OrPL4AtX at the crest and polder-side
            // toe; after that the line is always passed to the Ringtoets uplift adjuster.
            var pl3 = new GeometryPointString();

            // Always start at the first point of the surfaceline
            double xbegin =
                (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).First().X;

            // End at the last point of the surfaceline
            double xend = (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X;

            // Check on necessary characteristic points
            GeometryPoint topAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            // All four dike points are fetched before the annotation checks below. The checks only
            // turn a missing point into a clear message.
            GeometryPoint dikeToeAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver);
            GeometryPoint topAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            GeometryPoint dikeTowAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);

            if (!location.Surfaceline.HasAnnotation(CharacteristicPointType.DikeToeAtRiver))
            {
                throw new Exception("Characteristic point \"dike toe at river\" is not defined.");
            }
            if (!location.Surfaceline.HasAnnotation(CharacteristicPointType.DikeTopAtRiver))
            {
                throw new Exception("Characteristic point \"dike top at river\" is not defined.");
            }
            if (!location.Surfaceline.HasAnnotation(CharacteristicPointType.DikeTopAtPolder))
            {
                throw new Exception("Characteristic point \"dike top at polder\" is not defined.");
            }
            if (!location.Surfaceline.HasAnnotation(CharacteristicPointType.DikeToeAtPolder))
            {
                throw new Exception("Characteristic point \"dike toe at polder\" is not defined.");
            }

            // This builder takes the profile under the polder-side crest, unlike the
            // expert-knowledge builder, which uses the river-side toe.
            SoilProfile1D actualSoilProfile = (location.SoilProfile2D != null)
                    ? GetSoilProfileBelowPoint(location.SoilProfile2D, topAtPolder.X)
                    : location.SoilProfile1D;
            if (actualSoilProfile == null)
            {
                throw new Exception("No soil profile is present.");
            }
            // fill pl3

            SoilLayer1D relevantAquiferLayer = GetRelevantAquiferLayer(plLineType, actualSoilProfile, location);

            // As in the other builder, the PL3 inward leakage length is tested for both line
            // types.
            if ((relevantAquiferLayer != null) && !double.IsNaN(location.LeakageLengthInwardsPl3))
            {
                pl3.Points.Add(new GeometryPoint(xbegin, 0, headOutside));
                pl3.Points.Add(new GeometryPoint(dikeToeAtRiver.X, 0, headOutside));

                // The river-side crest head comes from the corrected PL2 heads, not from the
                // line's own first point.
                double headAtTopRiver = CalculateHeadPL3OrPL4AtTopDikeOutside(location, plLineType);
                pl3.Points.Add(new GeometryPoint(topAtRiver.X, 0, headAtTopRiver));

                // Each inward point uses the same decay formula, so these points lie exactly on
                // the analytic curve.
                double headAtTopPolder = CalculateHeadPL3OrPL4AtX(location, plLineType, topAtPolder.X);
                pl3.Points.Add(new GeometryPoint(topAtPolder.X, 0, headAtTopPolder));

                double headAtDikeToePolder = CalculateHeadPL3OrPL4AtX(location, plLineType, dikeTowAtPolder.X);
                pl3.Points.Add(new GeometryPoint(dikeTowAtPolder.X, 0, headAtDikeToePolder));

                // The 20 m point is limited to the end of the geometry, so the stored head never
                // refers to an x beyond the surface line.
                double xDikeToePolderPlus20M = Math.Min(dikeTowAtPolder.X + 20, xend);
                HeadAtDikeToePolderPlus20M = CalculateHeadPL3OrPL4AtX(location, plLineType, xDikeToePolderPlus20M);
                HeadAtEndOfGeometry = CalculateHeadPL3OrPL4AtX(location, plLineType, xend);

                // Runs even when AdjustPl3And4ForUplift is false. The adjuster then only appends
                // the 20 m and end-of-geometry points.
                AdjustLineDueToUpliftForRingtoetsWti2017Method(pl3, plLineType, location);
            }
            pl3.CondensePoints();

            return pl3;
        }

        /// <summary>
        /// Straight PL2 from the corrected outward head at the first x to the corrected inward head
        /// at the last x, extrapolated beyond them. Example: heads 2 and 0 over x 0..100 give 1.2
        /// at x=40.
        /// </summary>
        private double CalculateHeadPl2AtX(Location location, double x)
        {
            // bereken pl2-lijn
            double xOut =
                (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).First().X;
            double xIn = (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X;
            // It depends only on the location, not on the Pl2 field, so it gives a value even when
            // PL2 was not built. A NaN head makes every result NaN.
            double slope = (location.CorrectedHeadInPLLine2Outwards - location.CorrectedHeadInPLLine2Inwards)/(xOut - xIn);
            // With the first and last x equal, the slope divides by zero.
            return location.CorrectedHeadInPLLine2Outwards + (slope*(x - xOut));
        }

        /// <summary>
        /// Head at x as the crest excess over PL2 decayed over the inward leakage length, added to
        /// PL2 at x. At the river-side crest (dl=0) it equals the crest head.
        /// </summary>
        private double CalculateHeadPL3OrPL4AtX(Location location, PLLineType plLineType, double x)
        {
            double lin = plLineType == PLLineType.PL3 ? location.LeakageLengthInwardsPl3 : location.LeakageLengthInwardsPl4;
            double topInHead3OrPl4 = CalculateHeadPL3OrPL4AtTopDikeOutside(location, plLineType);

            GeometryPoint topAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            double pl2HeadAtDikeTopRiver = CalculateHeadPl2AtX(location, topAtRiver.X);
            double pl2HeadAtPointX = CalculateHeadPl2AtX(location, x);
            double dl = x - topAtRiver.X;
            // For x river-side of the crest, dl is negative and the factor exceeds 1, so the
            // excess grows instead of decaying.
            double head3OrPl4AtX= ((topInHead3OrPl4 - pl2HeadAtDikeTopRiver)*Math.Pow(Math.E, -dl/lin)) + pl2HeadAtPointX;

            return head3OrPl4AtX;
        }

        /// <summary>
        /// Head at the river-side crest: the rise of the river above its average, divided by
        /// 1+lout/lin, added to PL2 at the crest. Equal leakage lengths pass half the rise.
        /// </summary>
        private double CalculateHeadPL3OrPL4AtTopDikeOutside(Location location, PLLineType plLineType)
        {
            double lin;
            double lout;
            if (plLineType == PLLineType.PL3)
            {
                lin = location.LeakageLengthInwardsPl3;
                lout = location.LeakageLengthOutwardsPl3;
            }
            else
            {
                lin = location.LeakageLengthInwardsPl4;
                lout = location.LeakageLengthOutwardsPl4;
            }

            double waterLevelRiverAverage = (!double.IsNaN(location.WaterLevelRiverAverage))
                                ? location.WaterLevelRiverAverage
                                : location.CorrectedHeadInPLLine2Outwards;

            GeometryPoint dikeTopAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            double pl2HeadAtDikeTopRiver = CalculateHeadPl2AtX(location, dikeTopAtRiver.X);
            
            // Example: river 5, average 1, lout 100, lin 50 gives 4/3 ≈ 1.33 above PL2 at the
            // crest.
            double topHeadOutside = ((location.WaterLevelRiver - waterLevelRiverAverage) / (1 + (lout / lin))) +
                                      pl2HeadAtDikeTopRiver;

            return topHeadOutside;
        }

        /// <summary>
        /// Returns the head at the top of the relevant aquifer that the soil above can just hold at
        /// x. It uses the profile's total pressure between the aquifer top and the PL1 level at x,
        /// converted to a head with 9.81.
        /// </summary>
        private double DetermineMaxHead(double xCoor, PLLineType plLineType, Location location)
        {
            // The head is pressure divided by unit weight, 1·9.81. Example: aquifer top −5 and
            // pressure 49.05 give a head of 0.
            const double gravity = 9.81;
            SoilProfile1D actualSoilProfile = (location.SoilProfile2D != null)
                    ? GetSoilProfileBelowPoint(location.SoilProfile2D, xCoor)
                    : location.SoilProfile1D;

            SoilLayer1D confinedAquifer = null;
            try
            {
                confinedAquifer = GetRelevantAquiferLayer(plLineType, actualSoilProfile, location);
            }
            catch
            {
                // When no relevant aquifer can be found, the cap is double.MaxValue, so no uplift
                // is ever detected at that x.
                return double.MaxValue;
            }


            // The aquifer top is the level where upward water pressure acts.
            double levelWaterPressureAbove = confinedAquifer.TopLevel;
            double phreaticLevelAtXcoordinate = phreaticLine.GetZAtX(xCoor);
            // phreaticLine must already hold PL1. The soil weight above the aquifer depends on
            // where the water table lies.
            double maxUplift = actualSoilProfile.GetTotalPressure(levelWaterPressureAbove, phreaticLevelAtXcoordinate, gravity);
            double headAtMaxUpliftZ = levelWaterPressureAbove + maxUplift / (1 * gravity);
            return headAtMaxUpliftZ;
        }

        /// <summary>
        /// Scans inward from the polder-side toe in 0.5 m steps until the line's head exceeds the
        /// uplift cap. It then bends the line to the cap there, rises or falls linearly over 20 m,
        /// and slopes on to the inward PL2 head at the end. Without uplift it rebuilds the tail
        /// from the stored 20 m head.
        /// </summary>
        private void AdjustLineDueToUplift(GeometryPointString plLine, PLLineType plLineType, Location location)
        {
            int index = -1;
            double xPoint1 = 0;
            double zPoint1 = 0;
            double xPoint2 = 0;
            double zPoint2 = 0;
            double maxHeadAtPoint2 = 0;
            double headAtPoint2 = 0;
            double deltaHeadPerMeter1 = 0;
            double deltaHeadPerMeter2 = 0;
            // Length in metres of the transition stretch after the uplift point, despite its name.
            // It is shortened below when a ditch or the line end cuts it.
            double pl2Gradient = 20; // Assumption: slope max 1/_pl2Gradient
            // Scan step. Uplift positions are found only to 0.5 m.
            double deltaX = 0.5;
            double XcoordDikeToeAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;
            double XcoordEndListPointsSurfaceline = plLine.Points[plLine.Points.Count - 1].X;
            bool upliftFound = false;
            // Starts half a step before the toe, so the first evaluated x is the toe itself.
            xPoint1 = XcoordDikeToeAtPolder - deltaX;
            // The loop stops before xPoint1 reaches the line's last x. So a found xPoint1 always
            // lies below the last point, and an index+1 neighbour exists.
            while (!upliftFound && xPoint1+deltaX < XcoordEndListPointsSurfaceline)
            {
                xPoint1 += deltaX;
                zPoint2 = DetermineMaxHead(xPoint1, plLineType, location);
                zPoint1 = plLine.GetZAtX(xPoint1);
                upliftFound = zPoint1 > zPoint2;
            }

            if (upliftFound)
            {
                // Returns the highest index above 0 whose x is below xPoint1. The point at xPoint1
                // is then overwritten or inserted right after it.
                index = FindIndexOfPointInGeometryPointStringBeforeXCoordinate(plLine, xPoint1);
                if (index >= 0)
                {
                    // An exact x match reuses the point. Otherwise a new point at the capped head
                    // is inserted, keeping the list in x order.
                    if (plLine.Points[index + 1].X == xPoint1)
                    {
                        plLine.Points[index + 1].Z = zPoint2;
                    }
                    else
                    {
                        var geometryPoint = new GeometryPoint(xPoint1, 0, zPoint2);
                        plLine.Points.Insert(index + 1, geometryPoint);
                    }

                    // The end of the transition is 20 m further inward by default.
                    xPoint2 = xPoint1 + pl2Gradient;

                    // If that end falls inside the ditch, it is moved to the ditch's polder side,
                    // so the transition does not end in the ditch; the length follows.
                    if (location.Surfaceline.HasAnnotation(CharacteristicPointType.DitchDikeSide) &&
                        location.Surfaceline.HasAnnotation(CharacteristicPointType.DitchPolderSide))
                    {
                        double xDitchDikeSide =
                            location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide).X;
                        double xDitchPolderSide =
                            location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchPolderSide).X;

                        if ((xPoint2 > xDitchDikeSide) && (xPoint2 < xDitchPolderSide))
                        {
                            xPoint2 = xDitchPolderSide;
                            pl2Gradient = xPoint2 - xPoint1;
                        }
                    }

                    // Clamped to the line's last x. The length is shortened to match.
                    if (xPoint2 > XcoordEndListPointsSurfaceline)
                    {
                        xPoint2 = XcoordEndListPointsSurfaceline;
                        pl2Gradient = xPoint2 - xPoint1;
                    }

                    // The head at the transition end is also capped for uplift.
                    maxHeadAtPoint2 = DetermineMaxHead(xPoint2, plLineType, location);
                    headAtPoint2 = plLine.GetZAtX(xPoint2);
                    headAtPoint2 = Math.Min(headAtPoint2, maxHeadAtPoint2);
                    // Slope over the transition from the capped head at the uplift point. Example:
                    // 1.0 to 1.4 over 20 m gives 0.02 per m.
                    deltaHeadPerMeter1 = ((headAtPoint2 - zPoint2)/pl2Gradient);
                    // Slope from the transition end to the corrected inward PL2 head at the last
                    // x. When the end was clamped to the last x this divides by zero, but then no
                    // point lies beyond it to use the result.
                    deltaHeadPerMeter2 = (location.CorrectedHeadInPLLine2Inwards - headAtPoint2)/(XcoordEndListPointsSurfaceline - xPoint2);

                    index = FindIndexOfPointInGeometryPointStringBeforeXCoordinate(plLine, xPoint2);
                    if (index >= 0)
                    {
                        if (plLine.Points[index + 1].X == xPoint2)
                        {
                            plLine.Points[index + 1].Z = headAtPoint2;
                        }
                        else
                        {
                            var geometryPoint = new GeometryPoint(xPoint2, 0, headAtPoint2);
                            plLine.Points.Insert(index + 1, geometryPoint);
                        }
                    }

                    // Every point strictly inside the transition is put on the first slope, and
                    // every point beyond it on the second. The points exactly at xPoint1 and
                    // xPoint2 keep the values set above.
                    for (int i = 0; i < plLine.Points.Count; i++)
                    {
                        if ((plLine.Points[i].X > xPoint1) && (plLine.Points[i].X < xPoint2))
                        {
                            plLine.Points[i].Z = zPoint2 + ((plLine.Points[i].X - xPoint1)*deltaHeadPerMeter1);
                        }
                        else if (plLine.Points[i].X > xPoint2)
                        {
                            plLine.Points[i].Z = headAtPoint2 + ((plLine.Points[i].X - xPoint2)*deltaHeadPerMeter2);
                        }
                    }
                }
            }
            else
            {
                // No uplift was found. The tail from 20 m past the toe is replaced by a straight
                // line between the two heads stored by the builder.
                xPoint1 = XcoordDikeToeAtPolder + 20;
                index = FindIndexOfPointInGeometryPointStringBeforeXCoordinate(plLine, xPoint1);
                if (index >= 0)
                {
                    // The index found has an x below xPoint1, so this test passes and a point at
                    // xPoint1 is inserted after it.
                    if (plLine.Points[index].X != xPoint1)
                    {
                        var geometryPoint = new GeometryPoint(xPoint1, 0, HeadAtDikeToePolderPlus20M);
                        plLine.Points.Insert(index + 1, geometryPoint);
                    }
                    // Linear gradient from the 20 m head to the end-of-geometry head over the
                    // remaining distance.
                    deltaHeadPerMeter2 = (HeadAtEndOfGeometry - HeadAtDikeToePolderPlus20M) / (XcoordEndListPointsSurfaceline - xPoint1);

                    // Only points beyond xPoint1 are rewritten. Points up to the 20 m point keep
                    // their decay-curve heads.
                    for (int i = 0; i < plLine.Points.Count; i++)
                    {
                        if (plLine.Points[i].X > xPoint1)
                        {
                            plLine.Points[i].Z = HeadAtDikeToePolderPlus20M + ((plLine.Points[i].X - xPoint1) * deltaHeadPerMeter2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uplift adjustment for Ringtoets Wti2017. Uplift is detected on the analytic PL3/PL4
        /// curve, not on the polyline. After an uplift point the line is rebuilt from capped
        /// analytic heads at points at most 0.5 m apart, and it ends on a 1:100 slope towards PL2
        /// or PL1.
        /// </summary>
        private void AdjustLineDueToUpliftForRingtoetsWti2017Method(GeometryPointString plLine, PLLineType plLineType, Location location)
        {
            // The ditch's dike side and bottom on the dike side bound the zone where the uplift
            // start may be moved back.
            GeometryPoint xCoordHydraulicBoundaryLocationStart =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);
            GeometryPoint xCoordHydraulicBoundaryLocationEnd =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchDikeSide);
            double headFound = 0;
            double maxHead = 0;
            double maxHeadCurrentSegment = 0;
            // Length in metres of the capped stretch after the uplift point.
            double pl2SegmentLength = 20;
            const double deltaX = 0.5;
            double xCoordDikeToeAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;
            double xCoordEndSurfacelineGeometry =
                (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X;
            bool upliftFound = false;

            // Starts half a step before the toe, so the first x tested is the toe itself.
            double xCoordFirstDeltaXInDike = xCoordDikeToeAtPolder - deltaX;
            // Scanning stops before the last x of the NaN-free surface line.
            while (!upliftFound && xCoordFirstDeltaXInDike + deltaX < xCoordEndSurfacelineGeometry)
            {
                xCoordFirstDeltaXInDike += deltaX;
                headFound = DetermineMaxHead(xCoordFirstDeltaXInDike, plLineType, location);
                maxHeadCurrentSegment = CalculateHeadPL3OrPL4AtX(location, plLineType, xCoordFirstDeltaXInDike);
                // The analytic head (held in maxHeadCurrentSegment) is compared with the uplift
                // cap (held in headFound). Uplift exists where the head exceeds the cap.
                upliftFound = maxHeadCurrentSegment > headFound;
            }
            
            // Als uplift blijft, check of punt voor of op teen ligt. Zo ja, terrug naar punt vlak voor de teen.
            if (upliftFound)
            {
                // When uplift first appears beyond the ditch's dike side and both ditch points are
                // known, the uplift start is moved back to the ditch's dike side and its cap
                // recomputed.
                if (xCoordHydraulicBoundaryLocationStart != null &&
                    !double.IsNaN(xCoordHydraulicBoundaryLocationStart.X) &&
                    xCoordHydraulicBoundaryLocationEnd != null &&
                    !double.IsNaN(xCoordHydraulicBoundaryLocationEnd.X) &&
                    xCoordFirstDeltaXInDike > xCoordHydraulicBoundaryLocationStart.X)
                {
                    xCoordFirstDeltaXInDike = xCoordHydraulicBoundaryLocationStart.X;
                    headFound = DetermineMaxHead(xCoordFirstDeltaXInDike, plLineType, location);
                }
            }

            // Capping is applied only when the location asks for it. Otherwise, even with uplift
            // found, the else branch appends the stored 20 m and end-of-geometry heads.
            if (upliftFound && location.AdjustPl3And4ForUplift)
            {
                // maxHead holds an x coordinate here, the end of the capped stretch. It is 20 m
                // past the uplift start, or 20 m past the ditch's dike side when the ditch is
                // known.
                maxHead = xCoordFirstDeltaXInDike + pl2SegmentLength;
                if (xCoordHydraulicBoundaryLocationStart != null &&
                    !double.IsNaN(xCoordHydraulicBoundaryLocationStart.X) &&
                    xCoordHydraulicBoundaryLocationEnd != null &&
                    !double.IsNaN(xCoordHydraulicBoundaryLocationEnd.X))
                {
                    // When the ditch is known, this anchor replaces the 20 m past the uplift
                    // start.
                    maxHead = xCoordHydraulicBoundaryLocationStart.X + pl2SegmentLength;
                }
                // Als lengte pl2 wordt geëxtrapoleerd naar zones buiten de berekeningsopzet
                if (maxHead > xCoordEndSurfacelineGeometry)
                {
                    maxHead = xCoordEndSurfacelineGeometry;
                }

                // The cap and the analytic head at the stretch end decide whether the last builder
                // points are dropped.
                double calculatedMaxHeadEnd = DetermineMaxHead(maxHead, plLineType, location);
                double pl3CalculatedLineEnd = CalculateHeadPL3OrPL4AtX(location, plLineType, maxHead);
                // Applied to the builder's five points (start, river toe, river crest, polder
                // crest, polder toe). Removing two drops the polder crest and polder toe, which
                // lie on the uncapped curve.
                bool adjustForEndGeometry = pl3CalculatedLineEnd > calculatedMaxHeadEnd;

                if (adjustForEndGeometry)
                {
                    // Removes the last point twice, by value, from the end of the list.
                    plLine.Points.Remove(plLine.Points.Last());
                    plLine.Points.Remove(plLine.Points.Last());
                }

                // The head at the uplift start is the analytic head limited by the cap there.
                double zBeginCalculatedPl2AndCalculatedHeadSegement = CalculateHeadPL3OrPL4AtX(location, plLineType, xCoordFirstDeltaXInDike);
                zBeginCalculatedPl2AndCalculatedHeadSegement =
                    Math.Min(zBeginCalculatedPl2AndCalculatedHeadSegement, headFound);

                // When the uplift start is the toe itself, the existing last point is dropped.
                // This stops two points sharing the toe's x.
                if (Math.Abs(xCoordFirstDeltaXInDike - xCoordDikeToeAtPolder) < 0.0001)
                {
                    plLine.Points.Remove(plLine.Points.Last());
                }

                // Appended without sorting; the line is sorted after all points are added.
                plLine.Points.Add(new GeometryPoint(xCoordFirstDeltaXInDike, 0, zBeginCalculatedPl2AndCalculatedHeadSegement));

                // The head at the end of the capped stretch is likewise limited by its cap.
                double zMaxHeadCalculatedPl3OrPl4 = CalculateHeadPL3OrPL4AtX(location, plLineType, maxHead);
                zMaxHeadCalculatedPl3OrPl4 = Math.Min(zMaxHeadCalculatedPl3OrPl4, calculatedMaxHeadEnd);

                plLine.Points.Add(new GeometryPoint(maxHead, 0, zMaxHeadCalculatedPl3OrPl4));

                // Add soilLayersxCoordinates in PL3
                var xCoordSoilLayersWithinLengthPl2AndHydraulicLimits = new List<double>();
                // Collects x values from the 2D profile geometry when present, otherwise from the
                // surface line, that lie strictly inside the capped stretch. These are places
                // where layering or surface shape can change the cap.
                foreach (var geometryPoint in location.SoilProfile2D == null ? location.Surfaceline.Geometry.Points : location.SoilProfile2D.Geometry.Points)
                {
                    if (!geometryPoint.X.Equals(double.NaN) && geometryPoint.X > xCoordFirstDeltaXInDike && geometryPoint.X < maxHead)
                    {
                        if (!xCoordSoilLayersWithinLengthPl2AndHydraulicLimits.Contains(Math.Round(geometryPoint.X, 3)))
                        {
                            xCoordSoilLayersWithinLengthPl2AndHydraulicLimits.Add(Math.Round(geometryPoint.X, 3));
                        }
                    }
                }
                // The stretch ends are added and the list sorted, so the densifying loop below
                // walks increasing x.
                xCoordSoilLayersWithinLengthPl2AndHydraulicLimits.Add(xCoordFirstDeltaXInDike);
                xCoordSoilLayersWithinLengthPl2AndHydraulicLimits.Add(maxHead);
                xCoordSoilLayersWithinLengthPl2AndHydraulicLimits.Sort();
                // This refers to the location's own point list, not a copy.
                IList<GeometryPoint> xCoordOfSoillayers = location.SoilProfile2D == null
                    ? location.Surfaceline.Geometry.Points
                    : location.SoilProfile2D.Geometry.Points;
                // Sorts that list in place, changing the point order of the location's surface
                // line or 2D profile geometry.
                xCoordOfSoillayers.Sort();
                // loopt over alle punten die toegevoegt moeten worden en kijkt wat de afstand is tot het volgende punt,
                // als de lengte van het segment te groot is wordt er een nieuw punt precies tussenin geplaatst
                for (int index = 0; index < xCoordSoilLayersWithinLengthPl2AndHydraulicLimits.Count - 1; index++)
                {
                    // Fills gaps wider than 0.5 m by inserting min(previous + 0.5, midpoint). The
                    // grown list is re-examined, so no gap above 0.5 m remains. Example: 0 and 2
                    // become 0, 0.5, 1.0, 1.5, 2.
                    if (xCoordSoilLayersWithinLengthPl2AndHydraulicLimits[index + 1] - xCoordSoilLayersWithinLengthPl2AndHydraulicLimits[index] > 0.5)
                    {
                        xCoordSoilLayersWithinLengthPl2AndHydraulicLimits.Insert(index + 1,
                            Math.Min(xCoordSoilLayersWithinLengthPl2AndHydraulicLimits[index] + 0.5,
                                ((xCoordSoilLayersWithinLengthPl2AndHydraulicLimits[index] + xCoordSoilLayersWithinLengthPl2AndHydraulicLimits[index + 1]) / 2.0)));
                    }
                }
                // Every sample gets the analytic head limited by the local uplift cap.
                foreach (double xCoord in xCoordSoilLayersWithinLengthPl2AndHydraulicLimits)
                {
                    double xCoordinate = xCoord;
                    double zValue = CalculateHeadPL3OrPL4AtX(location, plLineType, xCoordinate);
                    double zmaxHead = DetermineMaxHead(xCoordinate, plLineType, location);
                    zValue = Math.Min(zValue, zmaxHead);

                    plLine.Points.Add(new GeometryPoint(xCoordinate, 0, zValue));
                }
                // Sorted with GeometryPoint's own comparison before RemoveUnnecessaryPoints thins
                // the line.
                plLine.Points.Sort();
                // Thinning happens before the last point is read, so the tail is attached to the
                // thinned line's end.
                plLine.RemoveUnnecessaryPoints();

                GeometryPoint lastPoint = plLine.Points.Last();

                // The capped stretch may end before the geometry end. The line is then carried to
                // the end on a 1:100 slope towards PL2, or towards PL1 when Pl2 is null.
                if (Math.Abs(plLine.Points.Last().X - xCoordEndSurfacelineGeometry) > 0.0001)
                {
                    double pl2CalculatedLineEnd;
                    if (Pl2 != null)
                    {
                        pl2CalculatedLineEnd = CalculateHeadPl2AtX(location, xCoordEndSurfacelineGeometry);
                    }
                    else
                    {
                        pl2CalculatedLineEnd = phreaticLine.GetZAtX(xCoordEndSurfacelineGeometry);
                    }
                    // An oblique line with slope 100 (1 m per 100 m) from the last point, pointing
                    // towards PL2 as decided inside the intersection method.
                    GeometryPoint intersection = DetermineIntersectionBetweenPl2Or1AndFinalSlope100OfPl3(lastPoint, 100, location);
                    // If the slope only meets PL2 beyond the geometry end, the line ends on the
                    // slope. Example: last point x=60 z=2 above PL2, end x=100 gives 2−40/100 =
                    // 1.6.
                    if (intersection != null && intersection.X > xCoordEndSurfacelineGeometry)
                    {
                        // The same above/below test as in the intersection method, so the end z
                        // follows the same direction as the oblique line.
                        bool pl3EndIsHigherThanPl2Start = CalculateHeadPl2AtX(location, lastPoint.X) < lastPoint.Z;
                        double calculatedLineEnd;
                        if (pl3EndIsHigherThanPl2Start)
                        {
                            calculatedLineEnd = lastPoint.Z - ((xCoordEndSurfacelineGeometry - lastPoint.X) / 100.0);
                        }
                        else
                        {
                            calculatedLineEnd = lastPoint.Z + ((xCoordEndSurfacelineGeometry - lastPoint.X) / 100.0);
                        }
                        plLine.Points.Add(new GeometryPoint(xCoordEndSurfacelineGeometry, 0, calculatedLineEnd));
                    }
                    else
                    {
                        // Otherwise the line follows the slope to the crossing, when there is one,
                        // and ends at PL2 (or PL1) at the geometry end.
                        if (intersection != null)
                        {
                            plLine.Points.Add(intersection);
                        }
                        plLine.Points.Add(new GeometryPoint(xCoordEndSurfacelineGeometry, 0, pl2CalculatedLineEnd));
                    }
                }
            }
            else
            {
                    // No capping applies. The 20 m point is limited to the geometry end, and the
                    // heads stored by the builder are appended.
                    maxHead = (xCoordDikeToeAtPolder + 20 > xCoordEndSurfacelineGeometry)
                            ? xCoordEndSurfacelineGeometry
                            : xCoordDikeToeAtPolder + 20;
                    plLine.Points.Add(new GeometryPoint(maxHead, 0, HeadAtDikeToePolderPlus20M));
                    plLine.Points.Add(new GeometryPoint(xCoordEndSurfacelineGeometry, 0, HeadAtEndOfGeometry));

            }
            // Final sort, because points were appended after earlier points without regard to x.
            plLine.Points.Sort();
        }

        /// <summary>
        /// Caps PL3/PL4 to uplift equilibrium using UpliftCalculator at every surface point from
        /// the inward toe outward. Each time a lower equilibrium head is found, everything after
        /// the river-side toe point is cut and replaced by that point plus a damped tail to polder
        /// level.
        /// </summary>
        private void AdjustLineAccordingToTRWUplift(GeometryPointString plLine, PLLineType plLineType, Location location)
        {
            // Output values for this line type are reset first, so the dictionaries exist before
            // UpdateOutputValuesForPl3_4 writes to them.
            ClearOutputValuesForPl3_4(plLineType);

            var upliftCalculation = new UpliftCalculator();
            upliftCalculation.IsUseOvenDryUnitWeight = IsUseOvenDryUnitWeight;

            // The scan starts at the shoulder base inside when defined, else at the polder-side
            // toe.
            GeometryPoint startSurfacePoint = GetDikeToeInward(location.Surfaceline);
            // The river-side toe must be a vertex of the line, because all points after it are
            // discarded on each adjustment.
            int index = FindIndexOfPointInGeometryPointStringWithXCoordinate(plLine, location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).X);
            if (index < 0)
            {
                throw new Exception("Could not find fixed point for PLLine");
            }
    
            // Starting to calculate upliftfactor at the toe at the polder side.
            IEnumerable<GeometryPoint> requestedPoints = from point in location.Surfaceline.Geometry.Points.Cast<GeometryPoint>()
                                                         where point.X >= startSurfacePoint.X
                                                         orderby point.X
                                                         select point;

            // Tracks the lowest equilibrium head so far. Only a new lower value rebuilds the tail,
            // so the final line uses the smallest adjusted head.
            double minUplift = double.MaxValue;
            // Points are taken in ascending x from the start point, so later, more inward points
            // can override the tail.
            foreach (GeometryPoint point in requestedPoints)
            {
                upliftCalculation.SurfaceLevel = point.Z;
                // With PL1 available, the phreatic level at x comes from it; otherwise the polder
                // water level is used.
                if (phreaticLine != null)
                {
                    upliftCalculation.PhreaticLevel = LineHelper.ZFromX(point.X, phreaticLine.Points);
                }
                else
                {
                    upliftCalculation.PhreaticLevel = location.WaterLevelPolder;
                }

                // The head being tested is read from the current line, which may already have been
                // cut and given a new tail in an earlier iteration.
                double zValue = LineHelper.ZFromX(point.X, plLine.Points);
                SoilProfile1D actualSoilProfile = (location.SoilProfile2D != null)
                    ? GetSoilProfileBelowPoint(location.SoilProfile2D, point.X)
                    : location.SoilProfile1D;
                // Raises the top of the profile's first layer to the surface when the surface lies
                // higher. This changes the profile object itself.
                AdaptSoilProfileForSurfaceLevelAccuracy(actualSoilProfile, upliftCalculation.SurfaceLevel);
                // GetRelevantAquiferLayer throws rather than returning null, so the null test
                // below never skips a point.
                SoilLayer1D relevantAquiferLayer = GetRelevantAquiferLayer(plLineType, actualSoilProfile, location);
                if (relevantAquiferLayer != null)
                {
                    upliftCalculation.TopOfLayerToBeEvaluated = relevantAquiferLayer.TopLevel;
                    upliftCalculation.SoilProfile = actualSoilProfile;
                    double upliftFactor = upliftCalculation.CalculateUpliftFactor(zValue);
                    // A factor below 1 means the soil would be lifted, so the head is lowered to
                    // the level giving a factor of exactly 1.
                    if (upliftFactor < cUpliftFactorEquilibrium)
                    {
                        zValue = upliftCalculation.CalculateHeadOfPLLine(cUpliftFactorEquilibrium);
                        // The adjusted head is never taken below the waterLevelPolder field.
                        zValue = Math.Max(zValue, waterLevelPolder);
                        if (zValue < minUplift)
                        {
                            var geometryPoint = new GeometryPoint(point.X, 0, zValue);
                            // Everything after the river-side toe is discarded and rebuilt from
                            // this single point, so earlier adjustments are replaced rather than
                            // accumulated.
                            LineHelper.RemoveAllPointsOfGeometryPointStringAfterIndex(plLine, index);
                            plLine.Points.Add(geometryPoint);
                            // Extends from the new last point to polder level with the location's
                            // damping slope.
                            AddTailOfPl3OrPl4WithSlopeGradient(location, plLine);
                            minUplift = zValue;
                            UpdateOutputValuesForPl3_4(plLineType, point.X, upliftFactor, zValue);
                        }
                    }
                    // Records every evaluated point. After an adjustment this is a second call for
                    // the same x with the same values.
                    UpdateOutputValuesForPl3_4(plLineType, point.X, upliftFactor, zValue);
                }
            }
        }

        /// <summary>
        /// Sets the three outputs to the double.MaxValue sentinel and replaces the dictionary for
        /// the chosen line. Other line types are ignored.
        /// </summary>
        private void ClearOutputValuesForPl3_4(PLLineType plLineType)
        {
            switch (plLineType)
            {
                case PLLineType.PL3:
                    pl3MinUplift = double.MaxValue;
                    pl3HeadAdjusted = double.MaxValue;
                    pl3LocationXMinUplift = double.MaxValue;
                    upliftValuesPl3 = new Dictionary<double, double>();
                    return;
                case PLLineType.PL4:
                    pl4MinUplift = double.MaxValue;
                    pl4HeadAdjusted = double.MaxValue;
                    pl4LocationXMinUplift = double.MaxValue;
                    upliftValuesPl4 = new Dictionary<double, double>();
                    return;
            }
        }

        /// <summary>
        /// Records the latest point's factor, head and x as the output values. Despite the field
        /// names, these are the last values written, not a running minimum.
        /// </summary>
        private void UpdateOutputValuesForPl3_4(PLLineType plLineType, double xCoordinate, double upliftFactor, double headValue)
        {
            // Skips factors within 100 of double.MaxValue, the sentinel for no factor. Any finite
            // factor differs from MaxValue by about MaxValue and passes.
            if ((Math.Abs(upliftFactor - double.MaxValue) > 100))
            {
                switch (plLineType)
                {
                    case PLLineType.PL3:
                        pl3MinUplift = upliftFactor;
                        pl3HeadAdjusted = headValue;
                        pl3LocationXMinUplift = xCoordinate;
                        // For PL3 the first factor recorded at an x is kept.
                        if (!upliftValuesPl3.ContainsKey(xCoordinate))
                        {
                            upliftValuesPl3[xCoordinate] = upliftFactor;
                        }
                        break;

                    case PLLineType.PL4:
                        pl4MinUplift = upliftFactor;
                        pl4HeadAdjusted = headValue;
                        pl4LocationXMinUplift = xCoordinate;
                        // For PL4 a later factor at the same x replaces the earlier one.
                        upliftValuesPl4[xCoordinate] = upliftFactor;
                        break;
                }
            }
        }

        /// <summary>
        /// Searches from the end down to index 1 for an x within cEpsilon. Index 0 is never
        /// returned, and −1 means not found.
        /// </summary>
        private int FindIndexOfPointInGeometryPointStringWithXCoordinate(GeometryPointString plLine, double x)
        {
            for (int index = (plLine.Points.Count - 1); index > 0; index--)
            {
                GeometryPoint point = plLine.Points[index];
                if (point.X.AlmostEquals(x, cEpsilon))
                {
                    return index;
                }
            }
            return -1;

        }

        /// <summary>
        /// Returns the highest index above 0 whose x is below the given x, or −1. Example: x values
        /// 0, 5, 10 and x=7 give index 1.
        /// </summary>
        private int FindIndexOfPointInGeometryPointStringBeforeXCoordinate(GeometryPointString plLine, double x)
        {
            for (int index = (plLine.Points.Count - 1); index > 0; index--)
            {
                GeometryPoint point = plLine.Points[index];
                if (point.X < x)
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Only raises the top of the first layer in the profile's layer list; a surface below the
        /// profile top leaves it unchanged.
        /// </summary>
        private static void AdaptSoilProfileForSurfaceLevelAccuracy(SoilProfile1D actualSoilProfile, double surfaceLevel)
        {
            if (surfaceLevel > actualSoilProfile.TopLevel)
            {
                actualSoilProfile.Layers[0].TopLevel = surfaceLevel;
            }
        }

        /// <summary>
        /// Appends a point for every non-NaN surface point inward of the line's current last x.
        /// Each head is PL2 (start head plus gradient times distance from firstX) plus the crest
        /// excess decayed over the leakage length from xTopRiver.
        /// </summary>
        private void AddtailOfPnLine(double firstX, double xTopRiver, Location location, GeometryPointString plLine, double deltaHead,
            double startheadPl2,
            double pl2gradient, double LeakageLength)
        {
            // bepaal laatste xx:
            double lastxx = plLine.Points[plLine.Points.Count - 1].X;
            // loop vanaf daar achter aan , bereken pl2-waarde, verschil tot pl3 , exp naar 0 (dus pl2 loop door)
            // minimaal 5 punten.  toevoegen aan output leg
            for (int i = 0; i < location.Surfaceline.Geometry.Count; i++)
            {
                // Points are added in surface-line order, so the result stays x-ascending only if
                // the surface line is.
                if (!double.IsNaN(location.Surfaceline.Geometry.Points[i].X) &&
                    (location.Surfaceline.Geometry.Points[i].X > lastxx))
                {
                    double xx = location.Surfaceline.Geometry.Points[i].X;
                    double deltax1 = xx - firstX;
                    // PL2 head from the linear gradient measured from the first x, matching the
                    // head formula in CreatePLLine3Or4ByExpertKnowledge.
                    double head1 = startheadPl2 + (pl2gradient*deltax1);
                    double deltax2 = xx - xTopRiver;
                    // The local waterLevelPolder holds the PL3/PL4 head at xx and hides the field
                    // of the same name.
                    double waterLevelPolder = deltaHead*Math.Pow(Math.E, -deltax2/LeakageLength) + head1;
                    plLine.Points.Add(new GeometryPoint(location.Surfaceline.Geometry.Points[i].X, 0, waterLevelPolder));
                }
            }
        }

        /// <summary>
        /// Carries PL3/PL4 from its last point to the end of the geometry. A line already at or
        /// below polder level continues flat at polder level. Otherwise it descends with the
        /// location's damping gradient until it meets polder level, or until the end of the
        /// geometry.
        /// </summary>
        private void AddTailOfPl3OrPl4WithSlopeGradient(Location location, GeometryPointString plLine)
        {
            // If the phreatic line Pl 3 or Pl4 is already below the polderlevel then just add the
            // polderlevel to the xMaximum. This will create a horizontal line to the right.
            if (plLine.Points.Last().Z <= location.WaterLevelPolder)
            {
                // Below polder level there is no head to damp, so only a flat polder-level point
                // at the last x is added.
                plLine.Points.Add(new GeometryPoint(
                    (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X, 0,
                    location.WaterLevelPolder));
            }
            else
            {
                // In all other cases, calculate
                double xMaximum = (from p in location.Surfaceline.Geometry.Points select p.X).Max();
                // Distance from the last line point to the largest surface x. It sets how far the
                // damping can lower the head.
                double distanceFromPl3Or4ToMaxX =
                    Math.Abs(xMaximum - plLine.Points.Last(p => !(double.IsNaN(p.X))).X);
                double zValuePolder = plLine.Points.Last(p => !(double.IsNaN(p.Z))).Z;
                // End head after damping over that distance. Example: head 2 and gradient 0.01 per
                // m over 300 m give −1.
                double zValueOneHundredSlopeFromPl3Or4ToEndSurfaceline = zValuePolder -
                                                                         (location.SlopeDampingPiezometricHeightPolderSide*
                                                                          distanceFromPl3Or4ToMaxX);

                // Horizontal polder-level line over the full non-NaN surface range, used to find
                // where the damped head reaches polder level.
                var lineBelowPl3OrPl4 = CreateNewLine(
                    new GeometryPoint(
                        (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).First().X, 0,
                        location.WaterLevelPolder),
                    new GeometryPoint(
                        (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X, 0,
                        location.WaterLevelPolder));

                // The damped line starts at the polder-side toe at the last head, not at the last
                // point's x.
                var zMaxLine = CreateNewLine(
                    new GeometryPoint(
                        location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                            CharacteristicPointType.DikeToeAtPolder).X, 0, zValuePolder),
                    new GeometryPoint(xMaximum, 0, zValueOneHundredSlopeFromPl3Or4ToEndSurfaceline));
                // A crossing means polder level is reached before the end. Example: head 2, polder
                // 0, gradient 0.01 cross 200 m from the toe.
                GeometryPoint intersectionPoint = LineHelper.GetIntersectPoint(lineBelowPl3OrPl4, zMaxLine,
                    PointType.Cross);
                // The line flattens to polder level from the crossing to the end. Without a
                // crossing it ends at the damped head.
                if (!double.IsNaN(intersectionPoint.X))
                {
                    plLine.Points.Add(new GeometryPoint(intersectionPoint.X, 0, location.WaterLevelPolder));
                    plLine.Points.Add(new GeometryPoint(xMaximum, 0, location.WaterLevelPolder));
                }
                else
                {
                    plLine.Points.Add(
                        new GeometryPoint(
                            (from p in location.Surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p).Last().X, 0,
                            zValueOneHundredSlopeFromPl3Or4ToEndSurfaceline));
                }
            }
        }

        /// <summary>
        /// Picks the aquifer whose head the line represents. PL3 uses the top aquifer for Ringtoets
        /// Wti2017 clay-on-sand and the bottom aquifer otherwise. PL4 uses the in-between aquifer.
        /// </summary>
        private static SoilLayer1D GetRelevantAquiferLayer(PLLineType type, SoilProfile1D actualSoilProfile, Location location)
        {
            actualSoilProfile.GetAquiferLayers();

            SoilLayer1D layer = null;

            // Only PL3 and PL4 are valid here. Any other type throws.
            switch (type)
            {
                case PLLineType.PL3:
                    // Clay-on-sand under Ringtoets Wti2017 is the one case where PL3 refers to the
                    // top aquifer.
                    if (location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017 &&
                        location.DikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                    {
                        layer = actualSoilProfile.TopAquiferLayer;
                    }
                    else
                    {
                        layer = actualSoilProfile.BottomAquiferLayer;
                    }
                    break;

                // PL4 describes the aquifer between the top and bottom ones. A profile without one
                // makes PL4 throw below.
                case PLLineType.PL4:
                    layer = actualSoilProfile.InBetweenAquiferLayer;
                    break;

                default:
                    string criteria = string.Format("Invalid PL line type:{0} for creation of PL Line 3 or 4", type);
                    throw new Exception(criteria);
            }

            // A missing aquifer throws with the profile name. Callers such as DetermineMaxHead
            // catch this to mean no cap.
            if (layer == null)
            {
                string criteria = "Soil profile (" + actualSoilProfile.Name + ") contains no relevant aquifer layer.";
                throw new Exception(criteria);
            }

            return layer;
        }

        /// <summary>
        /// Removes middle points where the slopes of the two adjacent segments differ by less than
        /// cEpsilon, that is, collinear points.
        /// </summary>
        private static void RemoveRedundantPoints(GeometryPointString plLine)
        {
            //  If the slope between two point and the slope between next two points is equal than delete
            // Remove this point.
            for (int j = plLine.Points.Count - 2; j > 0; j--)
            {
                // Walks backwards from the second-to-last point, so a removal only shifts points
                // that have already been checked.
                GeometryPoint point1 = plLine.Points[(j - 1)];
                GeometryPoint point2 = plLine.Points[j];
                GeometryPoint point3 = plLine.Points[(j + 1)];
                // A vertical segment gives an infinite slope; comparing two of them yields NaN, so
                // such points are kept.
                if (Math.Abs((((point2.Z - point1.Z)/(point2.X - point1.X)) - ((point3.Z - point2.Z)/(point3.X - point2.X)))) < cEpsilon)
                {
                    plLine.Points.Remove(point2);
                }
            }
        }

        /// <summary>
        /// Makes z non-increasing in point order by clamping each point to its predecessor.
        /// Example: 3, 4, 2 becomes 3, 3, 2.
        /// </summary>
        private static void EnsureDescendingLine(GeometryPointString plLine)
        {
            GeometryPoint previousPoint = null;

            // removes ascending parts from lines
            foreach (GeometryPoint point in plLine.Points)
            {
                // The clamped value carries forward, because previousPoint is the already-adjusted
                // point.
                if ((previousPoint != null) && (point.Z > previousPoint.Z))
                {
                    point.Z = previousPoint.Z;
                }
                previousPoint = point;
            }
        }

        /// <summary>
        /// Finds the points of the phreatic line at the location of the non water retaining object.
        /// </summary>
        /// <param name="pl1Line">the phreatic line</param>
        /// <param name="surfaceLine">the surfaceline</param>
        /// <returns>The points in the phreatic line that are at the non water retaining object.</returns>
        private IEnumerable<GeometryPoint> FindAllPlLinePointsAtNWOLocation(GeometryPointString pl1Line, SurfaceLine2 surfaceLine)
        {
            // Takes the PL1 points from 0.01 before the object's left begin to 0.01 after its
            // right end, so points placed at the offset edges are included.
            IEnumerable<GeometryPoint> selectedPoints =
                LineHelper.GetPointSegmentBetween(
                    surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide).X -
                    cOffsetPhreaticLineBelowSurface,
                    surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectEndRightSide).X +
                    cOffsetPhreaticLineBelowSurface,
                    pl1Line.Points);
            return selectedPoints;
        }

        /// <summary>
        /// Adapting the phreatic line in case there are non water retaining objects.
        /// </summary>
        /// <param name="pl1Line">The phreatic line to be used.</param>
        /// <param name="location">The location of the construction.</param>
        private void AdaptPL1ForNonWaterRetainingObject(GeometryPointString pl1Line, Location location)
        {
            // Each of the four object points is read only when it is defined. The adaptation runs
            // only when all four exist.
            GeometryPoint nWO1 = null;
            // Addding points in the phreatic line for the nonwaterretainingobjetcs
            if (location.Surfaceline.IsDefined(CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide))
            {
                nWO1 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide);
            }

            GeometryPoint nWO2 = null;
            if (location.Surfaceline.IsDefined(CharacteristicPointType.NonWaterRetainingObjectEndLeftSide))
            {
                nWO2 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectEndLeftSide);
            }

            GeometryPoint nWO3 = null;
            if (location.Surfaceline.IsDefined(CharacteristicPointType.NonWaterRetainingObjectBeginRightSide))
            {
                nWO3 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectBeginRightSide);
            }

            GeometryPoint nWO4 = null;
            if (location.Surfaceline.IsDefined(CharacteristicPointType.NonWaterRetainingObjectEndRightSide))
            {
                nWO4 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.NonWaterRetainingObjectEndRightSide);
            }
            // All four object points must be present. With one missing, PL1 is left unchanged.
            if ((nWO1 != null) && (nWO2 != null) && (nWO3 != null) && (nWO4 != null))
            {
                // Collected before any points are added, so only the PL1 points that existed in
                // the object range are flattened later.
                var pointsInPnBelowSurfaceCreatedPreviously = FindAllPlLinePointsAtNWOLocation(
                    pl1Line, location.Surfaceline);
                GeometryPoint nWO1Pl = null;
                GeometryPoint nWO2Pl = null;
                GeometryPoint nWO3Pl = null;
                GeometryPoint nWO4Pl = null;
                // Each object corner that is on or below PL1 gets a target point 0.01 below it,
                // because PL1 must stay below the surface there. Corners above PL1 leave their
                // target null.
                if (LineHelper.PositionXzOfPointRelatedToPLLine(nWO1, pl1Line.Points) !=
                    PLLinePointPositionXzType.AbovePLLine)
                {
                    nWO1Pl = new GeometryPoint(nWO1.X, 0, nWO1.Z - cOffsetPhreaticLineBelowSurface);
                }
                if (LineHelper.PositionXzOfPointRelatedToPLLine(nWO2, pl1Line.Points) != PLLinePointPositionXzType.AbovePLLine)
                {
                    nWO2Pl = new GeometryPoint(nWO2.X, 0, nWO2.Z - cOffsetPhreaticLineBelowSurface);
                }
                if (LineHelper.PositionXzOfPointRelatedToPLLine(nWO3, pl1Line.Points) != PLLinePointPositionXzType.AbovePLLine)
                {
                    nWO3Pl = new GeometryPoint(nWO3.X, 0, nWO3.Z - cOffsetPhreaticLineBelowSurface);
                }
                if (LineHelper.PositionXzOfPointRelatedToPLLine(nWO4, pl1Line.Points) != PLLinePointPositionXzType.AbovePLLine)
                {
                    nWO4Pl = new GeometryPoint(nWO4.X, 0, nWO4.Z - cOffsetPhreaticLineBelowSurface);
                }

                GeometryPoint intersectionBetween1And2 = null;
                // When the left corner is above PL1 but its inner corner is not, the left slope
                // cuts PL1. The first crossing on that slope marks where water enters the object.
                if ((nWO1Pl == null) && (nWO2Pl != null))
                {
                    Line line12 = CreateNewLine(nWO1, nWO2);
                    IList<GeometryPoint> intersectionPoints = pl1Line.IntersectionPointsXzWithLineXz(line12);
                    if (intersectionPoints.Count > 0)
                    {
                        intersectionBetween1And2 = new GeometryPoint(intersectionPoints.First().X, 0,
                            intersectionPoints.First().Z);
                    }
                }

                GeometryPoint intersectionBetween3And4 = null;
                // Mirrored for the right slope. The last crossing is used, the one nearest the
                // object's right side.
                if ((nWO3Pl != null) && (nWO4Pl == null))
                {
                    Line line34 = CreateNewLine(nWO3, nWO4);
                    IList<GeometryPoint> intersectionPoints = pl1Line.IntersectionPointsXzWithLineXz(line34);
                    if (intersectionPoints.Count > 0)
                    {
                        intersectionBetween3And4 = new GeometryPoint(intersectionPoints.Last().X, 0,
                            intersectionPoints.Last().Z);
                    }
                }

                // This test is true only for MakeEmpty.
                if ((location.NWOPhreaticAdaption != PhreaticAdaptionType.DoNotModify) &&
                    (location.NWOPhreaticAdaption == PhreaticAdaptionType.MakeEmpty))
                {
                    RemoveAllWaterFromNonWaterRetainingObject(nWO1, pl1Line, nWO1Pl, nWO2Pl, nWO3Pl, nWO4Pl, intersectionBetween1And2,
                        intersectionBetween3And4, pointsInPnBelowSurfaceCreatedPreviously, location.Surfaceline);
                }

                // The horizontal-level step runs for every modifying type, including MakeEmpty
                // after the water has been removed.
                if (location.NWOPhreaticAdaption != PhreaticAdaptionType.DoNotModify)
                {
                    // Only objects that begin at or before the river-side toe get a horizontal
                    // water level inside.
                    if (nWO1.X <= location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).X)
                    {
                        // A horizontal level needs at least one slope crossing. Without one, the
                        // object is left as the earlier steps made it.
                        if ((intersectionBetween1And2 != null) || (intersectionBetween3And4 != null))
                        {
                            double waterlevelRiver;
                            // With only the left crossing, the level is that crossing's z.
                            if (intersectionBetween3And4 == null)
                            {
                                MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection1(nWO2, nWO3, nWO4, pl1Line, nWO3Pl, nWO4Pl, intersectionBetween1And2);
                                waterlevelRiver = intersectionBetween1And2.Z;
                            }
                            else if (intersectionBetween1And2 == null)
                            {
                                MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection2(nWO1, nWO2, nWO3, pl1Line, nWO1Pl, nWO2Pl, nWO3Pl, intersectionBetween3And4);
                                waterlevelRiver = (intersectionBetween3And4.Z);
                            }
                            else
                            {
                                // With both crossings, the lower level wins. The variant used
                                // depends on which side is lower, and equal levels need no extra
                                // points.
                                waterlevelRiver =
                                    Math.Min(intersectionBetween1And2.Z,
                                    intersectionBetween3And4.Z);
                                if (Math.Abs(((intersectionBetween1And2.Z - intersectionBetween3And4.Z))) > cEpsilon)
                                {
                                    if ((intersectionBetween1And2.Z < intersectionBetween3And4.Z))
                                    {
                                        MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection1And2(nWO2, nWO3, nWO4, pl1Line, nWO3Pl, intersectionBetween1And2,
                                            intersectionBetween3And4);
                                    }
                                    else
                                    {
                                        MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection2And1(nWO1, nWO2, nWO3, pl1Line, nWO2Pl, intersectionBetween1And2,
                                            intersectionBetween3And4);
                                    }
                                }
                            }

                            // Every earlier PL1 point in the object range is set to the chosen
                            // level, giving a flat water surface inside the object.
                            foreach (GeometryPoint point in pointsInPnBelowSurfaceCreatedPreviously)
                            {
                                point.Z = waterlevelRiver;
                            }

                            // Removes points that now coincide within cEpsilon after the
                            // insertions and flattening.
                            LineHelper.DeleteCoinsidingPoints(pl1Line.Points, cEpsilon);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Variant for both crossings when the right crossing is lower. A horizontal at the right
        /// crossing's level is cut with the left slope, or failing that with the bottom (corners 2
        /// to 3), and points are ensured at those places.
        /// </summary>
        private void MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection2And1(GeometryPoint nwo1, GeometryPoint nwo2, GeometryPoint nwo3,
            GeometryPointString pl1Line,
            GeometryPoint nwo2Pl, GeometryPoint intersection1, GeometryPoint intersection2)
        {
            // Left slope of the object, from corner 1 to corner 2.
            Line nwo1TOnwo2Line = CreateNewLine(nwo1, nwo2);
            // Horizontal at the right crossing's level, from the object's left x to the crossing.
            var PlaneAtIntersection2Line = CreateNewLine(new GeometryPoint(nwo1.X, 0, intersection2.Z),
                            intersection2);
            // intersection nwo1->2 and intershection27nwo1
            GeometryPoint intersectionNWOLineOwnAndPlaneAtIntersectionPoint2 = LineHelper.GetIntersectPoint(
                nwo1TOnwo2Line, PlaneAtIntersection2Line, PointType.Cross);
            // If the horizontal cuts the left slope, points are ensured at the right crossing,
            // just inside the left-slope cut, and at the left crossing.
            if (!Double.IsNaN(intersectionNWOLineOwnAndPlaneAtIntersectionPoint2.X))
            {
                CreateNewPointOnPlLine(pl1Line, intersection2);
                // With an offset argument, CreateNewPointOnPlLine ensures a point 0.01 further
                // inward than the cut.
                CreateNewPointOnPlLine(pl1Line, intersectionNWOLineOwnAndPlaneAtIntersectionPoint2, -cOffsetPhreaticLineBelowSurface, intersection2);
                CreateNewPointOnPlLine(pl1Line, intersection1, -cOffsetPhreaticLineBelowSurface);
            }
            else
            {
                // Otherwise the horizontal reaches the object's bottom, and corner 2's
                // below-surface point is used.
                Line nwo2TOnwo3Line = CreateNewLine(nwo2, nwo3);
                //intersection nwo2->3 and intersection27nwo1
                intersectionNWOLineOwnAndPlaneAtIntersectionPoint2 = LineHelper.GetIntersectPoint(nwo2TOnwo3Line,
                    PlaneAtIntersection2Line, PointType.Cross);
                if (!Double.IsNaN(intersectionNWOLineOwnAndPlaneAtIntersectionPoint2.X))
                {
                    CreateNewPointOnPlLine(pl1Line, intersection2);
                    CreateNewPointOnPlLine(pl1Line, intersectionNWOLineOwnAndPlaneAtIntersectionPoint2, -cOffsetPhreaticLineBelowSurface,
                        intersection2);
                    CreateNewPointOnPlLine(pl1Line, nwo2Pl);
                    // The left crossing is kept only when it lies before corner 2's x.
                    if (nwo2Pl.X > intersection1.X)
                    {
                        CreateNewPointOnPlLine(pl1Line, intersection1);
                    }
                }
                else
                {
                    string criteria = "Could not create the intersectionsection points between NWO and Phreatic line to create horizontal level.";
                    throw new Exception(criteria);
                }
            }
        }

        /// <summary>
        /// Variant for both crossings when the left crossing is lower. A horizontal at the left
        /// crossing's level is cut with the right slope, or failing that with the bottom, and
        /// points on PL1 are set to the needed levels.
        /// </summary>
        private void MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection1And2(GeometryPoint nwo2, GeometryPoint nwo3, GeometryPoint nwo4,
            GeometryPointString pl1Line,
            GeometryPoint nwo3Pl, GeometryPoint intersection1, GeometryPoint intersection2)
        {
            // Right slope of the object, from corner 3 to corner 4.
            var nwo3ToNwo4Line = new Line
                                     {
                                         BeginPoint = new GeometryPoint(nwo3.X, 0, nwo3.Z),
                                         EndPoint = new GeometryPoint(nwo4.X, 0, nwo4.Z)
                                     };
            // Horizontal at the left crossing's level, reaching to corner 4's x.
            var planeAtIntersection1 = new Line
                                           {
                                               BeginPoint = new GeometryPoint(intersection1.X, 0, intersection1.Z),
                                               EndPoint = new GeometryPoint(nwo4.X, 0, intersection1.Z)
                                           };
            GeometryPoint intersectionNwo3to4AndPlaneAtIntersection1 = LineHelper.GetIntersectPoint(nwo3ToNwo4Line,
                planeAtIntersection1, PointType.Cross);
            if (!Double.IsNaN(intersectionNwo3to4AndPlaneAtIntersection1.X))
            {
                // EnsurePointAtX returns the PL1 point at that x, adding it when needed, and its z
                // is then set. This is how PL1 itself changes here.
                GeometryPoint pointAtHorizontalLineSurfLine = LineHelper.EnsurePointAtX(intersection1.X, pl1Line.Points, cEpsilon);
                pointAtHorizontalLineSurfLine.Z = intersection1.Z;
                // The slope point is placed 0.01 inward of the cut, at the horizontal level.
                GeometryPoint pointAtSlopeSurfaceLine = LineHelper.EnsurePointAtX(intersectionNwo3to4AndPlaneAtIntersection1.X + cOffsetPhreaticLineBelowSurface,
                    pl1Line.Points, cEpsilon);
                pointAtSlopeSurfaceLine.Z = intersection1.Z;
                GeometryPoint pointAtIntersection2 = LineHelper.EnsurePointAtX(
                    intersection2.X + cOffsetPhreaticLineBelowSurface,
                    pl1Line.Points, cEpsilon);
                pointAtIntersection2.Z = intersection2.Z;
            }
            else
            {
                // The horizontal misses the right slope, so it is tested against the bottom
                // between corners 2 and 3.
                var nwo2ToNwo3Line = new Line
                                         {
                                             BeginPoint = new GeometryPoint(nwo2.X, 0, nwo2.Z),
                                             EndPoint = new GeometryPoint(nwo3.X, 0, nwo3.Z)
                                         };
                intersectionNwo3to4AndPlaneAtIntersection1 = LineHelper.GetIntersectPoint(nwo2ToNwo3Line,
                    planeAtIntersection1, PointType.Cross);
                if (!Double.IsNaN(intersectionNwo3to4AndPlaneAtIntersection1.X))
                {
                    GeometryPoint pointAtHorizontalLineSurfLine = LineHelper.EnsurePointAtX(intersection1.X, pl1Line.Points, cEpsilon);
                    pointAtHorizontalLineSurfLine.Z = intersection1.Z;
                    GeometryPoint pointAtSlopeSurfaceLine = LineHelper.EnsurePointAtX(intersectionNwo3to4AndPlaneAtIntersection1.X + cOffsetPhreaticLineBelowSurface,
                        pl1Line.Points, cEpsilon);
                    pointAtSlopeSurfaceLine.Z = intersection1.Z;
                    GeometryPoint point3AtPl = LineHelper.EnsurePointAtX(nwo3Pl.X, pl1Line.Points, cEpsilon);
                    point3AtPl.Z = nwo3Pl.Z;
                    // The right crossing is pinned only when it lies beyond corner 3.
                    if (nwo3Pl.X < intersection2.X)
                    {
                        GeometryPoint pointAtIntersection2 = LineHelper.EnsurePointAtX(intersection2.X + cOffsetPhreaticLineBelowSurface,
                            pl1Line.Points, cEpsilon);
                        pointAtIntersection2.Z = intersection2.Z;
                    }
                }
                else
                {
                    string criteria = "Could not create the intersectionsection points between NWO and Phreatic line to create horizontal level.";
                    throw new Exception(criteria);
                }
            }
        }

        /// <summary>
        /// Empties the object of water by pushing PL1 below the surface inside it, then pinning
        /// points just below the corners and next to the crossings. This runs only when the object
        /// starts at or inward of the polder-side toe, or when both slope crossings exist.
        /// </summary>
        private void RemoveAllWaterFromNonWaterRetainingObject(GeometryPoint nwo1, GeometryPointString pl1Line, GeometryPoint nwo1Pl,
            GeometryPoint nwo2Pl,
            GeometryPoint nwo3Pl, GeometryPoint nwo4Pl, GeometryPoint intersection1, GeometryPoint intersection2,
            IEnumerable<GeometryPoint> plPointsToBeMoved, SurfaceLine2 surfaceline)
        {
            // Objects outside these conditions keep their water.
            if ((nwo1.X >= surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X) ||
                ((intersection1 != null) && (intersection2 != null)))
            {
                // Moves only the points collected earlier. Points added afterwards are placed
                // explicitly below.
                MoveSelectedPLLinePointsBelowSurfaceLine(plPointsToBeMoved, surfaceline);
                if (nwo1Pl != null)
                {
                    GeometryPoint nwo1PlPoint = LineHelper.EnsurePointAtX(nwo1Pl.X, pl1Line.Points, cEpsilon);
                    nwo1PlPoint.Z = nwo1Pl.Z;
                }
                if (nwo2Pl != null)
                {
                    GeometryPoint nwo2PlPoint = LineHelper.EnsurePointAtX(nwo2Pl.X, pl1Line.Points, cEpsilon);
                    nwo2PlPoint.Z = nwo2Pl.Z;
                }
                if (nwo3Pl != null)
                {
                    GeometryPoint nwo3PlPoint = LineHelper.EnsurePointAtX(nwo3Pl.X, pl1Line.Points, cEpsilon);
                    nwo3PlPoint.Z = nwo3Pl.Z;
                }
                if (nwo4Pl != null)
                {
                    GeometryPoint nwo4PlPoint = LineHelper.EnsurePointAtX(nwo4Pl.X, pl1Line.Points, cEpsilon);
                    nwo4PlPoint.Z = nwo4Pl.Z;
                }
                if (intersection1 != null)
                {
                    // The left crossing is pinned 0.01 before it, outside the object.
                    GeometryPoint intersection1Point = LineHelper.EnsurePointAtX(intersection1.X - cOffsetPhreaticLineBelowSurface,
                        pl1Line.Points, cEpsilon);
                    intersection1Point.Z = intersection1.Z;
                }
                if (intersection2 != null)
                {
                    // The right crossing is pinned 0.01 after it, outside the object.
                    GeometryPoint intersection2Point = LineHelper.EnsurePointAtX(intersection2.X + cOffsetPhreaticLineBelowSurface,
                        pl1Line.Points, cEpsilon);
                    intersection2Point.Z = intersection2.Z;
                }

                // Merges points that the pinning placed within cEpsilon of each other.
                LineHelper.DeleteCoinsidingPoints(pl1Line.Points, cEpsilon);
            }
        }

        /// <summary>
        /// Variant for a right crossing only. A horizontal at its level is cut with the left slope,
        /// or failing that with the bottom, and points are ensured there.
        /// </summary>
        private void MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection2(GeometryPoint nwo1, GeometryPoint nwo2, GeometryPoint nwo3,
            GeometryPointString pl1Line,
            GeometryPoint nwo1Pl, GeometryPoint nwo2Pl, GeometryPoint nwo3Pl, GeometryPoint intersection2)
        {
            Line nwo1TOnwo2Line = CreateNewLine(nwo1, nwo2);
            // The line runs from corner 1 to the right crossing, so it is horizontal only when
            // those two have the same z.
            var planeAtIntersection2Line = CreateNewLine(nwo1, intersection2);
            // intersection between nwo1->nwo2 and y = intersection2.
            // Yes, this is the same plane(y=constant) as planeat intersection2. 
            // The costness means here there is no need to define the vertical slope as the slope 
            // of nwo4->nwo3 has the same vertical slop: [dy/dx = 0]
            GeometryPoint intersectionNWOLineOwnAndPlaneAtIntersectionPoint2 = LineHelper.GetIntersectPoint(
                nwo1TOnwo2Line, planeAtIntersection2Line, PointType.Cross);
            if (!Double.IsNaN(intersectionNWOLineOwnAndPlaneAtIntersectionPoint2.X))
            {
                CreateNewPointOnPlLine(pl1Line, intersection2);
                CreateNewPointOnPlLine(pl1Line, intersectionNWOLineOwnAndPlaneAtIntersectionPoint2, -cOffsetPhreaticLineBelowSurface,
                    intersection2);
                // With the left slope cut, corner 1's below-surface point is ensured as well.
                CreateNewPointOnPlLine(pl1Line, nwo1Pl);
            }
            else
            {
                Line nwo2TOnwo3Line = CreateNewLine(nwo2, nwo3);
                // intersection between nwo2->nwo3 and y = intersection2.
                // Yes, this is the same plane(y=constant) as planeat intersection2. 
                // The costness means here there is no need to define the vertical slope as the slope 
                // of nwo4->nwo3 has the same vertical slop: [dy/dx = 0]
                intersectionNWOLineOwnAndPlaneAtIntersectionPoint2 = LineHelper.GetIntersectPoint(nwo2TOnwo3Line, planeAtIntersection2Line,
                    PointType.Cross);
                if (!Double.IsNaN(intersectionNWOLineOwnAndPlaneAtIntersectionPoint2.X))
                {
                    CreateNewPointOnPlLine(pl1Line, intersection2);
                    CreateNewPointOnPlLine(pl1Line, intersectionNWOLineOwnAndPlaneAtIntersectionPoint2, -cOffsetPhreaticLineBelowSurface,
                        intersection2);
                    CreateNewPointOnPlLine(pl1Line, nwo2Pl);
                    // Corner 1's point is added only when it exists and lies before corner 2's
                    // point.
                    if ((nwo1Pl != null) && (nwo2Pl.X > nwo1Pl.X))
                    {
                        CreateNewPointOnPlLine(pl1Line, nwo1Pl);
                    }
                }
                else
                {
                    string criteria = "Could not create the intersectionsection points between NWO and Phreatic line to create horizontal level.";
                    throw new Exception(criteria);
                }
            }
        }

        /// <summary>
        /// Variant for a left crossing only. A horizontal at its level is cut with the right slope,
        /// or failing that with the bottom, and points are ensured there.
        /// </summary>
        private void MakeWaterLevelHorizontalInNWOAtRiverSideUsingInterSection1(GeometryPoint nwo2, GeometryPoint nwo3, GeometryPoint nwo4,
            GeometryPointString pl1Line,
            GeometryPoint nwo3Pl, GeometryPoint nwo4Pl, GeometryPoint intersection1)
        {
            Line nwo3ToNwo4 = CreateNewLine(nwo3, nwo4);
            // The line runs from corner 4 to the left crossing.
            var planeAtIntersection1Line = CreateNewLine(nwo4, intersection1);
            // intersection between nwo3->nwo4 and y = intersection2.
            // Yes, this is the same plane(y=constant) as planeat intersection2. 
            // The costness means here there is no need to define the vertical slope as the slope 
            // of nwo4->nwo3 has the same vertical slop: [dy/dx = 0]
            GeometryPoint intersectionNWOLineOwnAndPlaneAtIntersectionPoint1 = LineHelper.GetIntersectPoint(
                nwo3ToNwo4, planeAtIntersection1Line, PointType.Cross);
            if (!Double.IsNaN(intersectionNWOLineOwnAndPlaneAtIntersectionPoint1.X))
            {
                CreateNewPointOnPlLine(pl1Line, intersection1);
                CreateNewPointOnPlLine(pl1Line, intersectionNWOLineOwnAndPlaneAtIntersectionPoint1, cOffsetPhreaticLineBelowSurface,
                    intersection1);
                // With the right slope cut, corner 4's below-surface point is ensured as well.
                CreateNewPointOnPlLine(pl1Line, nwo4Pl);
            }
            else
            {
                var nwo2TONWo3Line = CreateNewLine(nwo2, nwo3);
                // intersection between nwo2->nwo3 and y = intersection2.
                // Yes, this is the same plane(y=constant) as planeat intersection2. 
                // The costness means here there is no need to define the vertical slope as the slope 
                // of nwo4->nwo3 has the same vertical slop: [dy/dx = 0]
                intersectionNWOLineOwnAndPlaneAtIntersectionPoint1 = LineHelper.GetIntersectPoint(nwo2TONWo3Line,
                    planeAtIntersection1Line, PointType.Cross);
                if (!Double.IsNaN(intersectionNWOLineOwnAndPlaneAtIntersectionPoint1.X))
                {
                    CreateNewPointOnPlLine(pl1Line, intersection1);
                    CreateNewPointOnPlLine(pl1Line, intersectionNWOLineOwnAndPlaneAtIntersectionPoint1, cOffsetPhreaticLineBelowSurface,
                        intersection1);
                    CreateNewPointOnPlLine(pl1Line, nwo3Pl);
                    // Corner 4's point is added only when it exists and lies beyond corner 3's
                    // point.
                    if ((nwo4Pl != null) && (nwo4Pl.X > nwo3Pl.X))
                    {
                        CreateNewPointOnPlLine(pl1Line, nwo4Pl);
                    }
                }
                else
                {
                    string criteria = "Could not create the intersectionsection points between NWO and Phreatic line to create horizontal level.";
                    throw new Exception(criteria);
                }
            }
        }

        /// <summary>
        /// Ensures PL1 has a point at newPoint's x. When an offset argument is passed, the x is
        /// shifted by +cOffsetPhreaticLineBelowSurface whatever the argument's sign, so the
        /// argument only switches the shift on.
        /// </summary>
        private static void CreateNewPointOnPlLine(GeometryPointString pl1Line, GeometryPoint newPoint,
            double offsetPhreaticLineBelowSurface = double.NaN, GeometryPoint zValue = null)
        {
            // A null point is ignored, which lets callers pass corner points that were never
            // created.
            if (newPoint != null)
            {
                // A NaN offset, the default, means no shift.
                if (double.IsNaN(offsetPhreaticLineBelowSurface))
                {
                    LineHelper.EnsurePointAtX(newPoint.X, pl1Line.Points, cEpsilon);
                }
                else
                {
                    LineHelper.EnsurePointAtX(newPoint.X + cOffsetPhreaticLineBelowSurface, pl1Line.Points, cEpsilon);
                }

                // The z assignment acts on newPoint, the caller's object, not on the PL1 point
                // that EnsurePointAtX returned.
                if (zValue == null)
                {
                    newPoint.Z = newPoint.Z;
                }
                else
                {
                    newPoint.Z = zValue.Z;
                }
            }
        }

        /// <summary>
        /// Builds a Line from new y=0 copies of both points, so the line never shares point objects
        /// with a polyline.
        /// </summary>
        private static Line CreateNewLine(GeometryPoint pointBegin, GeometryPoint pointEnd)
        {
            return new Line
            {
                BeginPoint = new GeometryPoint(pointBegin.X, 0, pointBegin.Z),
                EndPoint = new GeometryPoint(pointEnd.X, 0, pointEnd.Z)
            };
        }

        /// <summary>
        /// Any point not strictly below the surface is lowered to 0.01 below the surface at its x,
        /// so PL1 does not reach the ground inside the object.
        /// </summary>
        private void MoveSelectedPLLinePointsBelowSurfaceLine(IEnumerable<GeometryPoint> plPointsToBeMoved, SurfaceLine2 surfaceline)
        {
            foreach (GeometryPoint pointToBeMoved in plPointsToBeMoved)
            {
                RelativeXzPosition positionRelatedToSurfaceLine = surfaceline.Geometry.PositionXzOfPointRelatedToExtrapolatedLine(
                    pointToBeMoved, ExtraPolationMode.NaN);
                // The position test is done against the surface line with ExtraPolationMode.NaN.
                if (positionRelatedToSurfaceLine != RelativeXzPosition.BelowLine)
                {
                    // Points already below the surface keep their level.
                    pointToBeMoved.Z = surfaceline.Geometry.GetZAtX(pointToBeMoved.X) -
                                        cOffsetPhreaticLineBelowSurface;
                }
            }
        }

        /// <summary>
        /// Extends PL1 inside the dike for a low river level. Linear-in-dike follows the surface
        /// 0.1 below it between the low and high water crossings. Rrd follows the surface from the
        /// low crossing to the river-side toe, then sets crest points from the high river level
        /// minus offsets. Other methods add nothing.
        /// </summary>
        private void CreatePhreaticLineSegmentsInsideDikeForLowRiverLevel(GeometryPointString phreaticLine, double lowWaterLevel, Location location)
        {
            // Intersection between lowwaterlevel and talud-river slope
            GeometryPoint intersectionLowWaterLevelWithDike =
                DetermineIntersectionBetweenWaterLevelAndDike(lowWaterLevel, location.Surfaceline);
            // Fallback start for linear-in-dike when the low water level has no river-side
            // crossing.
            GeometryPoint pointDikeToeAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver);
            switch (location.PlLineCreationMethod)
            {
                // The high water crossing bounds the stretch of outer slope that stays wetted
                // below the surface.
                case PlLineCreationMethod.ExpertKnowledgeLinearInDike:
                    // Intersection between highwaterlevel and talud-river slope
                    GeometryPoint intersectionHighWaterLevelWithDike = DetermineIntersectionBetweenWaterLevelAndDike(
                        location.WaterLevelRiver, location.Surfaceline);
                    // With no low crossing, the stretch starts at the river-side toe.
                    if (intersectionLowWaterLevelWithDike == null)
                    {
                        intersectionLowWaterLevelWithDike = new GeometryPoint(pointDikeToeAtRiver.X, 0, pointDikeToeAtRiver.Z);
                    }
                    // The bounds are strict, so the crossing points themselves are not duplicated.
                    Func<GeometryPoint, bool> isInBetweenPoints = delegate (GeometryPoint point)
                    {
                        return point.X > intersectionLowWaterLevelWithDike.X && point.X < intersectionHighWaterLevelWithDike.X;
                    };
                    // Surface points are added 0.1 below the surface in surface-line order.
                    foreach (var geometryPoint in location.Surfaceline.Geometry.Points.Where(isInBetweenPoints))
                    {
                        phreaticLine.Points.Add(new GeometryPoint(geometryPoint.X, 0, geometryPoint.Z - 0.1));
                    }
                    break;

                case PlLineCreationMethod.ExpertKnowledgeRrd:
                    // From the low crossing, exclusive, to the river-side toe, inclusive.
                    IList<GeometryPoint> allPointsDikeFromLwl =
                        location.Surfaceline.Geometry.Points.Where(
                            point =>
                                point.X > intersectionLowWaterLevelWithDike.X && point.X <= pointDikeToeAtRiver.X).ToList();
                    foreach (var geometryPoint in allPointsDikeFromLwl)
                    {
                        // Object corner points are skipped, so they do not receive a phreatic
                        // point that the object adaptation would then have to move.
                        if (!IsNonWaterRetainingObjectPoint(geometryPoint, location.Surfaceline))
                        {
                            double z = geometryPoint.Z - 0.1;
                            phreaticLine.Points.Add(new GeometryPoint(geometryPoint.X, 0, z));
                        }
                    }

                    // The crest levels come from the high river level, not the low one. Example:
                    // river 5 with offsets 1.5 and 2.5 gives 3.5 and 2.5.
                    double pointTopAtRiverZ = location.WaterLevelRiver - location.PlLineOffsetBelowDikeTopAtRiver;
                    double pointTopAtPolderZ = location.WaterLevelRiver - location.PlLineOffsetBelowDikeTopAtPolder;
                    if (location.Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtRiver))
                    {
                        GeometryPoint pointTopAtRiver =
                            location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
                        phreaticLine.Points.Add(new GeometryPoint(pointTopAtRiver.X, 0, pointTopAtRiverZ));
                    }
                    if (location.Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder))
                    {
                        GeometryPoint pointTopAtPolder =
                            location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
                        phreaticLine.Points.Add(new GeometryPoint(pointTopAtPolder.X, 0, pointTopAtPolderZ));
                    }

                    break;
            }
        }

        /// <summary>
        /// For a high river level, only the Rrd method adds points: at the river-side and
        /// polder-side crest, at the river level minus the location's offsets. Other methods leave
        /// the line at the river crossing.
        /// </summary>
        private void CreatePhreaticLineSegmentsInsideDikeForHighRiverLevel(GeometryPointString phreaticLine, Location location)
        {
            // Rounded to cRoundDecimals so levels compare stably with values derived elsewhere.
            double pointTopAtRiverZ = Math.Round(location.WaterLevelRiver - location.PlLineOffsetBelowDikeTopAtRiver, cRoundDecimals);
            double pointTopAtPolderZ = Math.Round(location.WaterLevelRiver - location.PlLineOffsetBelowDikeTopAtPolder, cRoundDecimals);

            // Only Rrd is handled. Linear-in-dike and other methods add nothing here.
            switch (location.PlLineCreationMethod)
            {
                case PlLineCreationMethod.ExpertKnowledgeRrd:
                    if (location.Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtRiver))
                    {
                        GeometryPoint pointTopAtRiver = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
                        phreaticLine.Points.Add(new GeometryPoint(pointTopAtRiver.X, 0, pointTopAtRiverZ));
                    }
                    if (location.Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder))
                    {
                        GeometryPoint pointTopAtPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
                        phreaticLine.Points.Add(new GeometryPoint(pointTopAtPolder.X, 0, pointTopAtPolderZ));
                    }

                    break;
            }
        }

        /// <summary>
        /// Extends PL1 inside the dike for Ringtoets Wti2017. It adds a point B just inward of the
        /// river crossing and a point at the polder-side crest. Each is at the river level minus an
        /// offset, bounded by the minimum crest levels and the surface. If a level falls below
        /// polder level, the line instead drops to polder level where that level meets the dike.
        /// </summary>
        private void CreatePhreaticLineSegmentsInsideDikeForRingtoetsWti2017(GeometryPointString phreaticLine,
            Location location)
        {
            // Set when the line has already been finished at polder level, so the polder-side
            // crest step is skipped.
            bool testHead = false;

            // Throws when polder level is above the polder-side crest, and gives null when polder
            // level does not meet the dike between the crest and the toe.
            GeometryPoint intersectionPolderLevelWithDike = DetermineIntersectionBetweenPolderLevelAndDike(location.WaterLevelPolder,
                location.Surfaceline);
            double pointTopMiddleDikeZ = 0;
            double pointDikeToeAtPolderZ = 0;
            GeometryPoint pointTopAtRiver =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            GeometryPoint pointTopAtPolder =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            GeometryPoint pointDikeToeAtPolder =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            // The last point at this stage is the river-side crossing added by
            // CreatePLLine1ByExpertKnowledge.
            GeometryPoint lastPoint = phreaticLine.Points.Last();
            double maxOfAllPointsOfGeometry = (from x in location.Surfaceline.Geometry.Points select x.X).Max();

            // User offsets, or scenario defaults: clay dikes use 1.0 at point B and 1.5 at the
            // polder crest. Sand on clay uses half the height from the river crossing to the
            // polder-side toe. Sand on sand keeps zero.
            if(!location.UseDefaultOffsets)
            {
                pointTopMiddleDikeZ = location.PlLineOffsetBelowPointBRingtoetsWti2017;
                pointDikeToeAtPolderZ = location.PlLineOffsetBelowDikeTopAtPolder;
            }
            else
            {
                if (location.DikeSoilScenario == DikeSoilScenario.ClayDikeOnClay ||
                    location.DikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                {
                    pointTopMiddleDikeZ = 1.0;
                    pointDikeToeAtPolderZ = 1.5;
                }
                // Example for sand on clay: crossing at 4, toe at 1 gives an offset of 1.5 below
                // the river level at point B.
                if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay)
                {
                    pointTopMiddleDikeZ = 0.5 * (lastPoint.Z - pointDikeToeAtPolder.Z);
                }
            }

            // Point B lies just inward of the river crossing and never beyond the polder-side
            // crest.
            double xTopMiddleDike;
            if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay)
            {
                // For sand on clay, point B is only cEpsilon inward of the crossing.
                xTopMiddleDike = Math.Min(phreaticLine.Points.Last().X + cEpsilon, pointTopAtPolder.X);
            }
            else
            {
                // Other scenarios put point B 1 m inward of the crossing.
                xTopMiddleDike = Math.Min(phreaticLine.Points.Last().X + 1.0, pointTopAtPolder.X);
            }

            // Linear interpolation between the minimum levels at the river-side and polder-side
            // crest, evaluated at point B. Example: minima 4 and 3, crest x 10 and 20, B at 12
            // gives 3.8.
            double linearTransitionLevelDike =
                ((location.MinimumLevelPhreaticLineAtDikeTopPolder -
                  location.MinimumLevelPhreaticLineAtDikeTopRiver)/(pointTopAtPolder.X - pointTopAtRiver.X))*
                (xTopMiddleDike - pointTopAtRiver.X) + location.MinimumLevelPhreaticLineAtDikeTopRiver;
            // Point B is the higher of the offset level and the interpolated minimum, but never
            // above 0.01 below the surface, and it is rounded.
            double zMiddleDike =
                Math.Round(
                    Math.Min(location.Surfaceline.Geometry.GetZAtX(xTopMiddleDike) - cOffsetPhreaticLineBelowSurface,
                        Math.Max(location.WaterLevelRiver - pointTopMiddleDikeZ, linearTransitionLevelDike)),
                    cRoundDecimals);

            // The polder-side crest level is the offset level, but not below the minimum level
            // there.
            double zTopAtPolder = Math.Max(Math.Round(
                location.WaterLevelRiver - pointDikeToeAtPolderZ, cRoundDecimals),
                location.MinimumLevelPhreaticLineAtDikeTopPolder);

            // Aanbrengen niveau phreatische lijn
            if (location.Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtRiver))
            {
                // Point B below polder level: the line runs to the polder-level crossing and then
                // stays flat to the end.
                if (zMiddleDike < location.WaterLevelPolder)
                {
                    // Without a polder-level crossing, point B is put at polder level, except for
                    // sand on sand with default offsets, which adds nothing here.
                    if (intersectionPolderLevelWithDike != null)
                    {
                        phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                        phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0, location.WaterLevelPolder));
                        testHead = true;
                    }
                    else if (location.DikeSoilScenario != DikeSoilScenario.SandDikeOnSand ||
                             !location.UseDefaultOffsets)
                    {
                        phreaticLine.Points.Add(new GeometryPoint(xTopMiddleDike, 0,
                            location.WaterLevelPolder));
                    }
                }
                else
                {
                    // Sand on sand with default offsets adds no point B.
                    if (location.DikeSoilScenario != DikeSoilScenario.SandDikeOnSand || !location.UseDefaultOffsets)
                    {
                        phreaticLine.Points.Add(new GeometryPoint(xTopMiddleDike, 0, zMiddleDike));
                    }
                }
            }
            // Skipped when the line was already finished at polder level.
            if (location.Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder) && !testHead)
            {
                // The same polder-level fallback as for point B, using the polder-side crest
                // instead.
                if (zTopAtPolder < location.WaterLevelPolder)
                {
                    if (intersectionPolderLevelWithDike != null)
                    {
                        phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                        phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                            location.WaterLevelPolder));
                    }
                    else
                    {
                        phreaticLine.Points.Add(new GeometryPoint(pointTopAtPolder.X, 0, location.WaterLevelPolder));
                    }
                }
                else
                {
                    // With default offsets, sand dikes (on sand or on clay) get no polder-side
                    // crest point here. CreatePLLine1ByExpertKnowledge enforces their crest
                    // minimum afterwards.
                    if (location.DikeSoilScenario != DikeSoilScenario.SandDikeOnSand ||
                                     !location.UseDefaultOffsets)
                        if (location.DikeSoilScenario != DikeSoilScenario.SandDikeOnClay || !location.UseDefaultOffsets)
                    phreaticLine.Points.Add(new GeometryPoint(pointTopAtPolder.X, 0, zTopAtPolder));
                }
            }
        }

        /// <summary>
        /// Finishes PL1 inward of the crest for Ringtoets Wti2017. Sand dikes may route through a
        /// drainage construction. The line then passes a shoulder point and a lower-slope shortcut,
        /// then the polder-side toe and ditch, or it follows the surface down to polder level. Once
        /// ready is set, later steps add nothing.
        /// </summary>
        private void CreatePhreaticLineSegmentsInShoulderAndPolderForRingtoetsWti2017(GeometryPointString phreaticLine,
            Location location)
        {
            // Set once the line reaches the end of the geometry.
            bool ready = false;
            GeometryPoint intersectionPolderLevelWithDike =
                DetermineIntersectionBetweenPolderLevelAndDike(location.WaterLevelPolder, location.Surfaceline);

            // Set when sand dikes with default offsets should use the lower-slope shortcut.
            var shortcutDikeSoilScenarioDefaultOffsetsAndAdditionalChecks = false;

            // Intersection berm
            GeometryPoint pointInnerShoulder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                                       CharacteristicPointType.ShoulderBaseInside);
            GeometryPoint pointDikeToeAtPolder =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);

            // Intersection ditch
            GeometryPoint pointDitchDikeSide = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);
            // The ditch counts as present only when its dike-side point has a real x.
            bool isDitchPresent = pointDitchDikeSide != null && !double.IsNaN(pointDitchDikeSide.X);

            double maxOfAllPointsOfGeometry = (from x in location.Surfaceline.Geometry.Points select x.X).Max();
            // Gives a NaN point when there is no ditch or no crossing; callers test X for NaN.
            GeometryPoint intersectionPolderLevelWithDitch = DetermineIntersectionBetweenPolderLevelAndDitch(location,
                isDitchPresent);
            // A line already at the last x, finished by the inside-dike step, needs nothing more.
            if (Math.Abs(phreaticLine.Points.Last().X - maxOfAllPointsOfGeometry) < 0.00001)
            {
                ready = true;
            }

            if (!ready)
            {
                bool isDrainageConstructionUsed = false;
                // Drainage constructions are considered only for sand dikes.
                if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay ||
                    location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand)
                {
                    if (location.DrainageConstructionPresent)
                    {
                        // The drainage middle must lie between the polder-side crest and the
                        // polder-side toe, and at or below the surface. Otherwise this throws.
                        ThrowWhenDrainageConstructionNotInsideDike(location, location.Surfaceline);
                        phreaticLine.Points.Add(new GeometryPoint(location.XCoordMiddleDrainageConstruction, 0,
                            location.ZCoordMiddleDrainageConstruction));
                        // From the drain, the line goes straight to the ditch crossing at polder
                        // level and continues flat. Without a ditch crossing, the later toe and
                        // tail steps continue from the drain.
                        if (isDitchPresent && !double.IsNaN(intersectionPolderLevelWithDitch.X))
                        {
                            phreaticLine.Points.Add(intersectionPolderLevelWithDitch);
                            phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                                location.WaterLevelPolder));
                            ready = true;
                        }
                        // Marks the drain as used, so the shoulder and shortcut steps are skipped
                        // even when no ditch crossing was found.
                        isDrainageConstructionUsed = true;
                    }
                }

                if (!isDrainageConstructionUsed)
                {
                    // The shoulder point is used only with user offsets. Default offsets skip it.
                    if (location.Surfaceline.IsDefined(CharacteristicPointType.ShoulderBaseInside) &&
                        !location.UseDefaultOffsets)
                    {
                        // The offset is at least 0.01, so the point never touches the surface.
                        double offsetPhreaticLineBelowDikeBase = Math.Max(cOffsetPhreaticLineBelowSurface,
                            location.PlLineOffsetBelowShoulderBaseInside);
                        double zInnerDikeBase = pointInnerShoulder.Z - offsetPhreaticLineBelowDikeBase;
                        // The shoulder level cannot rise above the previous PL1 point.
                        zInnerDikeBase = Math.Min(phreaticLine.Points.Last().Z, zInnerDikeBase);
                        if (zInnerDikeBase < location.WaterLevelPolder)
                        {
                            phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                            phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                                location.WaterLevelPolder));
                            ready = true;
                        }
                        else
                        {
                            phreaticLine.Points.Add(new GeometryPoint(pointInnerShoulder.X, 0, zInnerDikeBase));
                        }
                    }

                    // Sand dikes with default offsets take the lower-slope shortcut when the line
                    // is not yet finished.
                    if ((location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay ||
                        location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand) &&
                        location.UseDefaultOffsets)
                    {
                        if(!ready)
                        {
                            shortcutDikeSoilScenarioDefaultOffsetsAndAdditionalChecks = true;
                        }
                    }

                    // User offsets use the shortcut only when the offset below the polder toe is
                    // negative, which places the target level above the toe.
                    var shortcutAdditionalChecks = !location.UseDefaultOffsets && location.PlLineOffsetBelowDikeToeAtPolder < 0;
                    var shortcutLowerSlope = shortcutDikeSoilScenarioDefaultOffsetsAndAdditionalChecks || shortcutAdditionalChecks;
                    if (shortcutLowerSlope)
                    {
                        if (!ready)
                        {
                            // The first PL1 point's z is the river level where PL1 starts.
                            double firstPointOfPhreaticLine = phreaticLine.Points.First().Z;
                            double zPointFirstPointAndDikeToeAtPolder;
                            // With default offsets, the target is the toe plus a quarter of the
                            // rise from the toe to the river level. Example: toe 1 and river 5
                            // give 2. With user offsets it is the toe minus the (negative) offset.
                            if (location.UseDefaultOffsets)
                                zPointFirstPointAndDikeToeAtPolder = pointDikeToeAtPolder.Z + 0.25 * (firstPointOfPhreaticLine - pointDikeToeAtPolder.Z);
                            else zPointFirstPointAndDikeToeAtPolder = pointDikeToeAtPolder.Z - location.PlLineOffsetBelowDikeToeAtPolder;
                            // Where the target level meets the dike. This throws when the level is
                            // above the polder-side crest.
                            GeometryPoint intersectionPointsLowerSlopeAndDikeProfile =
                                DetermineIntersectionBetweenPolderLevelAndDike(zPointFirstPointAndDikeToeAtPolder,
                                    location.Surfaceline);
                            // A target below polder level means the line goes to the polder-level
                            // crossing and stays flat.
                            if (zPointFirstPointAndDikeToeAtPolder < location.WaterLevelPolder)
                            {
                                phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                                phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                                    location.WaterLevelPolder));
                                ready = true;
                            }
                            else
                            {
                                // Otherwise the line goes to 0.01 below the dike surface at the
                                // target level's crossing, when one exists.
                                if (intersectionPointsLowerSlopeAndDikeProfile != null)
                                {
                                    phreaticLine.Points.Add(new GeometryPoint(
                                                                intersectionPointsLowerSlopeAndDikeProfile.X, 0,
                                                                intersectionPointsLowerSlopeAndDikeProfile.Z -
                                                                cOffsetPhreaticLineBelowSurface));
                                }
                            }
                        }
                    }
                }
            }

            // A toe below polder level means the water surface already meets the dike above the
            // toe.
            if (pointDikeToeAtPolder.Z < location.WaterLevelPolder && !ready)
            {
                phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                                                          location.WaterLevelPolder));
                ready = true;
            }

            // The polder-side toe point. With default offsets the offset is 0; with user offsets
            // it is at least 0.01.
            if (!Double.IsNaN(pointDikeToeAtPolder.X) && !ready)
            {
                double offsetBelowDikeToeAtPolder = 0;
                if(!location.UseDefaultOffsets)
                {
                    offsetBelowDikeToeAtPolder = Math.Max(cOffsetPhreaticLineBelowSurface,
                            location.PlLineOffsetBelowDikeToeAtPolder);
                }
                double zDikeToeAtPolder = pointDikeToeAtPolder.Z - offsetBelowDikeToeAtPolder;
                // With a ditch crossing, the toe level is not below the ditch crossing, whose z is
                // polder level.
                if (isDitchPresent && !Double.IsNaN(intersectionPolderLevelWithDitch.X))
                {
                    zDikeToeAtPolder = Math.Max(intersectionPolderLevelWithDitch.Z, zDikeToeAtPolder);
                }
                else
                {
                    // Without a ditch, the toe point is at least 0.01 below the toe and never
                    // below polder level.
                    offsetBelowDikeToeAtPolder = Math.Max(cOffsetPhreaticLineBelowSurface,
                         offsetBelowDikeToeAtPolder);
                    // Example: toe at 0.5, polder level 0.3, offset 0.01 gives 0.49.
                    zDikeToeAtPolder = Math.Max(location.WaterLevelPolder, pointDikeToeAtPolder.Z - offsetBelowDikeToeAtPolder);
                }

                phreaticLine.Points.Add(new GeometryPoint(pointDikeToeAtPolder.X, 0, zDikeToeAtPolder));
            }

            // End small part between levees om een dijk en intersectielijn
            if (isDitchPresent && !Double.IsNaN(intersectionPolderLevelWithDitch.X) && !ready)
            {
                // Going to the ditch crossing ends the line at polder level inside the ditch.
                phreaticLine.Points.Add(intersectionPolderLevelWithDitch);
            }
            else
            {
                // Without a ditch, a line still above polder level follows the surface down until
                // it reaches polder level.
                if (!ready &&
                phreaticLine.Points[phreaticLine.Points.Count - 1].Z > location.WaterLevelPolder)
                {
                    AddPhreaticLineAlongSurfaceLevel(phreaticLine, location);
                }
            }

            // Addtail lijnstuk langs maaiveld buitenwaarts
            if (Math.Abs(phreaticLine.Points.Last().X - maxOfAllPointsOfGeometry) > 0.0001 &
                !ready
               )
            {
                // A horizontal end at the last z reaches the largest surface x. The test above
                // uses a non-short-circuit &, which has the same result for booleans.
                var pointIni = new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                                                 phreaticLine.Points.Last().Z);
                phreaticLine.Points.Add(pointIni);
            }
        }

        /// <summary>
        /// Returns the first crossing of polder level with the surface between the ditch's dike
        /// side and its polder-side bottom, or a NaN point when there is no ditch or no crossing.
        /// </summary>
        private static GeometryPoint DetermineIntersectionBetweenPolderLevelAndDitch(Location location, bool isDitchPresent)
        {
            GeometryPoint ditchDikeSide =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);
            GeometryPoint bottomDitchPolderSide =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchPolderSide);
            // The horizontal line spans the whole surface-line x range, so any ditch segment can
            // cross it.
            double minOfAllPointsOfGeometry = (from x in location.Surfaceline.Geometry.Points select x.X).Min();
            double maxOfAllPointsOfGeometry = (from x in location.Surfaceline.Geometry.Points select x.X).Max();
            // The NaN point is the no-crossing result that callers check.
            var intersectionDitchLowLine = new GeometryPoint(double.NaN, double.NaN, double.NaN);
            if (isDitchPresent)
            {
                var lineLowWater = new Line();
                var beginpoint = new GeometryPoint(minOfAllPointsOfGeometry, 0, location.WaterLevelPolder);
                var endPoint = new GeometryPoint(maxOfAllPointsOfGeometry, 0, location.WaterLevelPolder);
                lineLowWater.SetBeginAndEndPoints(beginpoint,endPoint);
                GeometryPointString surfacelinePart =
                    location.Surfaceline.Geometry.GetPart(ditchDikeSide.X, bottomDitchPolderSide.X);
                // The segments are tested from the dike side inward, and the first crossing is
                // kept.
                for (int j = 0; j < surfacelinePart.Points.Count - 1; j++)
                {
                    var surfaceLinePiece = new Line(surfacelinePart[j], surfacelinePart[j + 1]);
                    intersectionDitchLowLine = LineHelper.GetIntersectPoint(surfaceLinePiece, lineLowWater,
                        PointType.Cross);
                    if (!Double.IsNaN(intersectionDitchLowLine.X))
                    {
                        break;
                    }
                }
            }

            return intersectionDitchLowLine;
        }

        /// <summary>
        /// Finishes PL1 inward of the crest for the non-Ringtoets methods. The line passes a
        /// shoulder point, then the polder-side toe, then tails through a ditch or
        /// non-water-retaining object, or along the surface, down to polder level and on to the
        /// largest surface x.
        /// </summary>
        private void CreatePhreaticLineSegmentsInShoulderAndPolder(GeometryPointString phreaticLine, Location location)
        {
            bool ready = false;
            GeometryPoint intersectionPolderLevelWithDike = DetermineIntersectionBetweenPolderLevelAndDike(location.WaterLevelPolder,
                                                                                                    location.Surfaceline);
            double maxOfAllPointsOfGeometry = (from x in location.Surfaceline.Geometry.Points select x.X).Max();
            // The shoulder point is skipped for linear-in-dike and when no inside shoulder is
            // defined.
            if (location.PlLineCreationMethod != PlLineCreationMethod.ExpertKnowledgeLinearInDike &&
                location.Surfaceline.IsDefined(CharacteristicPointType.ShoulderBaseInside))
            {
                // Intersection berm
                GeometryPoint pointInnerShoulder =
                    location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseInside);
                // The shoulder point is at least 0.01 below the shoulder and not above the
                // previous PL1 point.
                double zInnerDikeBase = Math.Min(phreaticLine.Points.Last().Z,
                                                pointInnerShoulder.Z -
                                                Math.Max(cOffsetPhreaticLineBelowSurface,
                                                        location.PlLineOffsetBelowShoulderBaseInside));
                // Below polder level, the line ends at the polder-level crossing and stays flat.
                if (zInnerDikeBase < location.WaterLevelPolder)
                {
                    phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                    phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                                                               location.WaterLevelPolder));
                    ready = true;
                }
                else
                {
                    phreaticLine.Points.Add(new GeometryPoint(pointInnerShoulder.X, 0, zInnerDikeBase));
                }
            }

            // Addtail naar intersectie met dijk en maaiveld
            GeometryPoint pointDikeToeAtPolder =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            // The ditch's dike side, named pointOtherShoulder here, decides the ditch tails below.
            GeometryPoint pointOtherShoulder =
                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);
            // The toe step runs only for a defined toe and an unfinished line.
            if (pointDikeToeAtPolder != null && !double.IsNaN(pointDikeToeAtPolder.X) && !ready)
            {
                // The toe point is at least 0.01 below the toe, not above the last PL1 point, and
                // rounded.
                double zDikeToPolder = Math.Min(phreaticLine.Points.Last().Z,
                                                Math.Round(pointDikeToeAtPolder.Z -
                                                            Math.Max(cOffsetPhreaticLineBelowSurface,
                                                                     location.PlLineOffsetBelowDikeToeAtPolder),
                                                            cRoundDecimals));
                // Below polder level, the line goes to the polder-level crossing, or to the toe at
                // polder level when there is none, and stays flat to the end.
                if (zDikeToPolder < location.WaterLevelPolder)
                {
                    if (intersectionPolderLevelWithDike != null)
                    {
                        phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                    }
                    else
                    {
                        phreaticLine.Points.Add(new GeometryPoint(pointDikeToeAtPolder.X, 0, location.WaterLevelPolder));
                    }

                    phreaticLine.Points.Add(new GeometryPoint(maxOfAllPointsOfGeometry, 0, location.WaterLevelPolder));
                    ready = true;
                }
                else
                {
                    bool isOtherShoulderDefined = pointOtherShoulder != null && !double.IsNaN(pointOtherShoulder.X);
                    // When the ditch starts right at the toe, the toe point is set to polder
                    // level.
                    if (isOtherShoulderDefined &&
                        pointOtherShoulder.LocationEquals(pointDikeToeAtPolder))
                    {
                        zDikeToPolder = location.WaterLevelPolder;
                    }
                    // The toe point is never below polder level.
                    zDikeToPolder = Math.Max(zDikeToPolder, location.WaterLevelPolder);
                    // The toe point is added only when the polder-level crossing is missing or
                    // lies inward of the toe. This keeps the points in x order.
                    if (intersectionPolderLevelWithDike == null || intersectionPolderLevelWithDike.X > pointDikeToeAtPolder.X)
                    {
                        phreaticLine.Points.Add(new GeometryPoint(pointDikeToeAtPolder.X, 0, zDikeToPolder));
                    }
                }
            }

            // Tail for a line not yet finished. It goes through the polder-level crossing, when
            // there is one, and then through an object or ditch, or along the surface.
            if (!ready)
            {
                if (intersectionPolderLevelWithDike != null)
                {
                    phreaticLine.Points.Add(intersectionPolderLevelWithDike);
                }

                // Kom je in de shortcut (geen maaivel but NWO or Ditch parts?
                bool isOtherShoulderDefined =
                    pointOtherShoulder != null && !double.IsNaN(pointOtherShoulder.X);
                // An object counts only when adaptation is enabled and its left begin is defined.
                bool isNonWaterRetainingObjectPresent = location.NWOPhreaticAdaption != PhreaticAdaptionType.DoNotModify &&
                                                        location.Surfaceline.IsDefined(
                                                            CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide);

                // Set when the ditch should be used for the tail instead of the object.
                bool tryOtherShortCut = false;
                // An object that starts at or inward of the toe, with adaptation other than Fill,
                // takes the tail down at the object.
                if (isNonWaterRetainingObjectPresent &&
                    location.NWOPhreaticAdaption != PhreaticAdaptionType.Fill &&
                    location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                        CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide).X >=
                    location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X)
                {
                    if (isOtherShoulderDefined)
                    {
                        // The ditch is preferred when the object begins at or beyond the ditch's
                        // polder side.
                        tryOtherShortCut =
                            location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide).X >=
                            location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                CharacteristicPointType.DitchPolderSide).X;
                    }

                    // The line drops to polder level at the object's left begin and then crosses
                    // the ditch's polder side.
                    if (!tryOtherShortCut)
                    {
                        GeometryPoint nwoBeginLeft =
                            location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide);
                        AdjustForDitchAndOrNonWaterRetainingObjectatPolderSide(phreaticLine, nwoBeginLeft.X, location);
                    }
                }
                else
                {
                    // Without an object the ditch is tried. With an object, the ditch is tried
                    // unless the object lies wholly between the toe and the ditch's dike side.
                    tryOtherShortCut = !isNonWaterRetainingObjectPresent;
                    if (!tryOtherShortCut)
                    {
                        // Example: toe at 30, object from 32 to 36, ditch dike side at 40 gives
                        // false, so the ditch tail is not tried.
                        tryOtherShortCut = !(isOtherShoulderDefined &&
                                           location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                               CharacteristicPointType.NonWaterRetainingObjectBeginLeftSide).X >=
                                           location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                               CharacteristicPointType.DikeToeAtPolder).X &&
                                           location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                               CharacteristicPointType.NonWaterRetainingObjectEndRightSide).X <=
                                           location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                               CharacteristicPointType.DitchDikeSide).X);
                    }
                }

                // The ditch tail drops to polder level on the ditch's dike slope and crosses its
                // polder side.
                if (tryOtherShortCut && isOtherShoulderDefined)
                {
                    AdjustForDitchAndOrNonWaterRetainingObjectatPolderSide(phreaticLine, pointOtherShoulder.X, location);
                }
                else
                {
                    // With neither ditch nor object, a line above polder level follows the surface
                    // down to polder level.
                    if (!isNonWaterRetainingObjectPresent)
                    {
                        if (!isOtherShoulderDefined &&
                            phreaticLine.Points[phreaticLine.Points.Count - 1].Z > location.WaterLevelPolder)
                        {
                            AddPhreaticLineAlongSurfaceLevel(phreaticLine, location);
                        }
                    }
                }

                // Addtail lijnstuk langs maaiveld buitenwaarts
                if (phreaticLine.Points.Last().X != maxOfAllPointsOfGeometry)
                {
                    // The final flat extension uses exact != on x, so a last point already at the
                    // largest x adds nothing.
                    var pointIni = new GeometryPoint(maxOfAllPointsOfGeometry, 0,
                                                     phreaticLine.Points.Last().Z);
                    phreaticLine.Points.Add(pointIni);
                }
            }
        }

        /// <summary>
        /// Follows the surface inward from the polder-side toe at a fixed offset below it, never
        /// below polder level. At the first surface point where the offset level would fall below
        /// polder level, it ends at the polder-level crossing and stops.
        /// </summary>
        private void AddPhreaticLineAlongSurfaceLevel(GeometryPointString phreaticLine, Location location)
        {
            // Only the surface from the polder-side toe to the largest x is followed.
            GeometryPointString surfaceLineInSelectedPart =
                                            location.Surfaceline.Geometry.GetPart(
                                                location.Surfaceline.CharacteristicPoints.GetGeometryPoint(
                                                    CharacteristicPointType.DikeToeAtPolder).X,
                                                location.Surfaceline.Geometry.GetMaxX());
            bool foundPointBelowPolder = false;
            double offsetBelowDikeTopAtPolder = 0;
            // The offset is the location's offset below the polder toe, except for Ringtoets
            // Wti2017 with default offsets, where it is 0.
            if(!(location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017) || !location.UseDefaultOffsets)
            {
                offsetBelowDikeTopAtPolder = location.PlLineOffsetBelowDikeToeAtPolder;
            }
            // The offset is at least 0.01, so the line never touches the surface.
            offsetBelowDikeTopAtPolder = Math.Max(cOffsetPhreaticLineBelowSurface,
                                                    offsetBelowDikeTopAtPolder);
            // Each surface point in the part adds one PL1 point, up to and including the first one
            // below polder level.
            for (int i = 0; i < surfaceLineInSelectedPart.Count; i++)
            {
                // The level is held at polder level or above.
                double z = Math.Max(location.WaterLevelPolder,
                                    surfaceLineInSelectedPart.Points[i].Z - offsetBelowDikeTopAtPolder);
                double x = surfaceLineInSelectedPart.Points[i].X;
                
                // The offset level falls below polder level at this point, so the x moves back to
                // where the line from the last PL1 point reaches polder level.
                if ((location.WaterLevelPolder > surfaceLineInSelectedPart[i].Z - offsetBelowDikeTopAtPolder))
                {
                    // Splits horizontale lijn boven en onder waterlevelpolder.
                    Line HorizontalAbove = new Line {
                        BeginPoint = new GeometryPoint(
                            location.Surfaceline.Geometry.GetMinX(), 
                            0, 
                            location.WaterLevelPolder),
                    EndPoint = new GeometryPoint(
                            location.Surfaceline.Geometry.GetMaxX(), 
                            0, 
                            location.WaterLevelPolder)};

                    // From the last PL1 point to this point's offset level. Example: (30, 1.0) to
                    // (35, −0.5) crosses polder level 0 at x≈33.33.
                    var sureFaceLineAboveLowWaterLevel = new Line
                    {
                        BeginPoint = phreaticLine.Points[phreaticLine.Points.Count - 1],
                        EndPoint = new GeometryPoint(surfaceLineInSelectedPart.Points[i].X, 0, surfaceLineInSelectedPart.Points[i].Z - offsetBelowDikeTopAtPolder)
                    };
                    // If the lines do not cross, the surface point's own x is kept, with z already
                    // raised to polder level.
                    GeometryPoint point = LineHelper.GetIntersectPoint(HorizontalAbove, sureFaceLineAboveLowWaterLevel, PointType.Cross);
                    if (!double.IsNaN(point.X))
                    {
                        x = point.X;
                    }
                    // Ends the walk after adding this point, since the line has now reached polder
                    // level.
                    foundPointBelowPolder = true;
                }
                var newPoint = new GeometryPoint(x, 0, z);

                phreaticLine.Points.Add(newPoint);

                // Only one point at or below polder level is added; the caller's flat tail
                // continues from it.
                if (foundPointBelowPolder)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Drops the line to polder level on the surface segment starting at x, then crosses the
        /// ditch's polder side at polder level.
        /// </summary>
        private void AdjustForDitchAndOrNonWaterRetainingObjectatPolderSide(GeometryPointString phreaticLine, double x,
                                                                            Location location)
        {
            // The horizontal is carried far inward so it reaches any realistic ditch or object
            // position.
            double maxX = 99999.999;
            var horizontalLineBelovPolderlevel = new Line();
            var pointFirst = new GeometryPoint(
                                phreaticLine.Points[0].X,
                                0,
                                location.WaterLevelPolder);
            var pointLast = new GeometryPoint(
                                maxX,
                                0,
                                location.WaterLevelPolder);
            horizontalLineBelovPolderlevel.SetBeginAndEndPoints(pointFirst, pointLast);
            // The first crossing is on the surface segment starting at x, which is the ditch's
            // dike slope or the object's edge.
            AddIntersectionDitchDikeSegmentPolderLevelToPhreatic(phreaticLine, x, horizontalLineBelovPolderlevel,
                                                                 location.Surfaceline);
            // The second crossing is on the surface segment ending at the ditch's polder side,
            // when that point is defined.
            AddIntersectionDitchPolderSegmentPolderLevelToPhreatic(
                phreaticLine, horizontalLineBelovPolderlevel, location.Surfaceline);
        }

        /// <summary>
        /// Adds the crossing of polder level with the last surface segment before the ditch's
        /// polder side. Without a crossing it adds that point's x at polder level; it adds nothing
        /// when no ditch polder side is defined.
        /// </summary>
        private void AddIntersectionDitchPolderSegmentPolderLevelToPhreatic(GeometryPointString phreaticLine,
                                                                            Line phreaticPolderPartialLine,
                                                                            SurfaceLine2 surfaceLine)
        {
            // An undefined ditch polder side leaves the line unchanged.
            if (surfaceLine.IsDefined(CharacteristicPointType.DitchPolderSide))
            {
                GeometryPoint ditchPolderSidePoint =
                    surfaceLine.CharacteristicPoints.GetGeometryPoint(
                        CharacteristicPointType.DitchPolderSide);
                // The part runs from the minimum x to the ditch's polder side, so its last segment
                // ends at the ditch's polder side.
                GeometryPointString surfaceLinePart =
                    surfaceLine.Geometry.GetPart(surfaceLine.Geometry.GetMinX(), ditchPolderSidePoint.X);
                var lowerDitchRim =
                    new Line();
                // At least one segment is needed. Fewer than two points throws.
                if (surfaceLinePart.Points.Count > 1)
                {
                    lowerDitchRim.BeginPoint = surfaceLinePart.Points[surfaceLinePart.Points.Count - 2];
                    lowerDitchRim.EndPoint = surfaceLinePart.Points[surfaceLinePart.Points.Count - 1];
                    GeometryPoint point = LineHelper.GetIntersectPoint(lowerDitchRim, phreaticPolderPartialLine,
                                                                       PointType.Cross);
                    if (!Double.IsNaN(point.X))
                    {
                        phreaticLine.Points.Add(new GeometryPoint(point.X, 0, point.Z));
                    }
                    else
                    {
                        // The fallback is at polder level, taken as the horizontal line's end z.
                        phreaticLine.Points.Add(new GeometryPoint(ditchPolderSidePoint.X, 0, phreaticPolderPartialLine.EndPoint.Z));
                    }
                }
                else
                {
                    string criteria = "DitchPolderSide should be part of a line segment";
                    throw new Exception(criteria);
                }
            }
        }

        /// <summary>
        /// Adds the crossing of polder level with the surface segment starting at x. Without a
        /// crossing it adds x at polder level, and it throws when x is not inside the surface
        /// range.
        /// </summary>
        private void AddIntersectionDitchDikeSegmentPolderLevelToPhreatic(GeometryPointString phreatic, double x,
                                                                                 Line partialLine, SurfaceLine2 surfaceLine)
        {
            // An x at or beyond the largest surface x leaves no segment to test, so it throws.
            if (x < surfaceLine.Geometry.GetMaxX())
            {
                GeometryPointString selectedPartofSurfaceLine = surfaceLine.Geometry.GetPart(
                    x, surfaceLine.Geometry.GetMaxX());
                // Only the first segment of the part starting at x is tested.
                var surfaceLineFirstSegment = new Line { BeginPoint = selectedPartofSurfaceLine[0], EndPoint = selectedPartofSurfaceLine[1] };
                GeometryPoint firstSegmentDitchPolderMax = LineHelper.GetIntersectPoint(surfaceLineFirstSegment,
                                                                                   partialLine, PointType.Cross);
                if (!Double.IsNaN(firstSegmentDitchPolderMax.X))
                {
                    phreatic.Points.Add(
                        new GeometryPoint(firstSegmentDitchPolderMax.X, 0,
                                            firstSegmentDitchPolderMax.Z));
                }
                else
                {
                    // The fallback point is at x at the horizontal line's level, polder level.
                    phreatic.Points.Add(
                        new GeometryPoint(x, 0,
                                            partialLine.EndPoint.Z));
                }
            }
            else
            {
                string criteria = "Could not create DikeSementPolderLevel";
                throw new Exception(criteria);
            }
        }

        /// <summary>
        /// Returns where a horizontal level first crosses the surface between the river-side crest
        /// and the polder-side toe, or null. It throws when the level is above the polder-side
        /// crest.
        /// </summary>
        private GeometryPoint DetermineIntersectionBetweenPolderLevelAndDike(double polderLevel, SurfaceLine2 surfaceline)
        {
            // The horizontal spans the full NaN-free surface range, so any dike segment can cross
            // it.
            var horizontalShaft = new Line();
            var surfaceLineNotNanPart = new GeometryPointString();
            surfaceLineNotNanPart.Points.AddRange(from p in surfaceline.Geometry.Points where !p.X.Equals(double.NaN) select p);
            double begin = (from p in surfaceLineNotNanPart.Points orderby p.X select p).First().X;
            double end = (from p in surfaceLineNotNanPart.Points orderby p.X select p).Last().X;
            horizontalShaft.SetBeginAndEndPoints(new GeometryPoint(begin, 0, polderLevel),
                                                 new GeometryPoint(end, 0, polderLevel));
            // The check comes before the search, so a level above the polder crest throws rather
            // than returning null.
            ThrowWhenWaterLevelPolderAboveDikeTopAtPolder(polderLevel, surfaceline);
            // Restrict
            GeometryPointString selectedPartofSurfaceLine = surfaceline.Geometry.GetPart(
                surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).X,
                surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X);

            // Segments from the river-side crest towards the toe are scanned in order, and the
            // first crossing wins, the one nearest the crest.
            for (int i = 0; i < selectedPartofSurfaceLine.Points.Count - 1; i++)
            {
                var surfaceLineSegment = new Line(selectedPartofSurfaceLine[i], selectedPartofSurfaceLine[i + 1]);
                GeometryPoint intersectionDikeSegmentPolderLevel = LineHelper.GetIntersectPoint(surfaceLineSegment,
                                                                                           horizontalShaft,
                                                                                           PointType.Cross);
                if (!Double.IsNaN(intersectionDikeSegmentPolderLevel.X))
                {
                    return new GeometryPoint(intersectionDikeSegmentPolderLevel.X, 0,
                                             intersectionDikeSegmentPolderLevel.Z);
                }
            }

            return null;
        }

        /// <summary>
        /// Repeats passes over PL1 against the surface beyond the second PL1 point. Wherever a
        /// segment crosses the surface above polder level +0.01, points are inserted 0.01 below the
        /// surface. Passes continue until one changes nothing.
        /// </summary>
        private void ValidatePhreaticLineBelowDike(GeometryPointString phreaticLine, Location location)
        {
            // The surface is taken just beyond the second PL1 point, so the river-side start,
            // which lies at the water level on the slope, is not treated as crossing.
            GeometryPointString surfaceLineFromY = location.Surfaceline.Geometry.GetPart(phreaticLine[1].X + 0.0001,
                                                                     location.Surfaceline.Geometry.GetMaxX());
            bool ready = false;
            // The pass limit is fixed from the sizes at entry. More passes throw instead of
            // looping forever.
            int maxCondition = Math.Max(100, phreaticLine.Points.Count * location.Surfaceline.Geometry.Count);
            int count = 0;
            // Each pass can insert points and lengthen the line. A pass without changes ends the
            // loop.
            while (!ready)
            {
                count++;
                bool wasChanged = false;
                for (int i = 0; i < phreaticLine.Points.Count - 1; i++)
                {
                    // Segments are rebuilt from the current list, so points inserted earlier in
                    // this pass are checked as well.
                    Line phreaticsegment = new Line(phreaticLine.Points[i], phreaticLine.Points[i + 1]);

                    for (int j = 0; j < surfaceLineFromY.Count - 1; j++)
                    {
                        Line surfacelineSegment = new Line(
                            surfaceLineFromY.Points[j],
                            surfaceLineFromY.Points[j + 1]);

                        GeometryPoint intersection = LineHelper.GetIntersectPoint(phreaticsegment, surfacelineSegment,
                                                                             PointType.Cross);
                        // Crossings at or below polder level +0.01 are allowed, since the line may
                        // meet the surface at polder level.
                        if (!Double.IsNaN(intersection.X) && intersection.Z > location.WaterLevelPolder + cOffsetPhreaticLineBelowSurface)
                        {
                            var testPoint =
                                new GeometryPoint(
                                    intersection.X,
                                    0,
                                    intersection.Z - cOffsetPhreaticLineBelowSurface);
                            // A crossing at or before the segment's start stops checking this
                            // segment against the rest of the surface.
                            if (!(testPoint.X > phreaticsegment.BeginPoint.X)) break;

                            // Insert testpoint
                            phreaticLine.Points.Insert(i + 1,testPoint);
                            // Check if i+1 and testpoint have the same x-coord
                            if (Equal(surfaceLineFromY.Points[j + 1].X, intersection.X))
                            {
                                // When the crossing is at the surface vertex after it, the point
                                // after the inserted one, the segment's former end, becomes that
                                // vertex 0.01 below the surface.
                                phreaticLine.Points[i + 2] = new GeometryPoint(
                                    surfaceLineFromY[j + 1].X,
                                    0,
                                    surfaceLineFromY.Points[j + 1].Z - cOffsetPhreaticLineBelowSurface);
                            }

                            // Check if i and testpoint have the same x-coord
                            if (Equal(surfaceLineFromY.Points[j].X, intersection.X))
                            {
                                // When the crossing is at the surface vertex before it, the former
                                // segment end becomes that vertex 0.01 below the surface.
                                phreaticLine.Points[i + 2] = new GeometryPoint(
                                    surfaceLineFromY[j].X,
                                    0,
                                    surfaceLineFromY.Points[j].Z - cOffsetPhreaticLineBelowSurface);
                            }
                            else
                            {
                                // add point on surfaceline
                                // find next point in phreaticline
                                var surfacelinePoint =
                                    new GeometryPoint(
                                        surfaceLineFromY.Points[j + 1].X,
                                        0,
                                        surfaceLineFromY.Points[j + 1].Z - cOffsetPhreaticLineBelowSurface);
                                // Otherwise the next surface vertex, 0.01 below, is inserted or
                                // replaces the next PL1 point, but only when it lies at or before
                                // that point's x.
                                if (surfacelinePoint.X <= phreaticLine.Points[i + 2].X)
                                {
                                    if (Equal(surfacelinePoint.X, phreaticLine.Points[i + 2].X))
                                    {
                                        phreaticLine.Points[i + 2] = surfacelinePoint;
                                    }
                                    else
                                    {
                                        phreaticLine.Points.Insert(i + 2, surfacelinePoint);
                                    }
                                }
                            }

                            // After a change, this segment stops checking the surface; the next
                            // segment is checked, and another pass follows.
                            wasChanged = true;
                            break;
                        }
                    }
                }

                if (!wasChanged)
                {
                    ready = true;
                }
                // The limit is checked after every pass, including one that ends the loop.
                if (count > maxCondition)
                {
                    string criteria = "PLLinesCreator.ValidatePhreaticLineBelowDike() cannot succeed";
                    throw new Exception(criteria);
                }
            }
        }

        /// <summary>
        /// Raises every PL1 point below polder level to polder level, in place. The line is never
        /// lowered.
        /// </summary>
        private void ValidatePhreaticAboveWaterLevelPolder(GeometryPointString phreaticLine, Location location)
        {
            foreach (GeometryPoint pnPoint in phreaticLine.Points)
            {
                // Example: polder level 0.3 turns a point at 0.1 into 0.3, while a point at 0.5 is
                // unchanged.
                if (pnPoint.Z < location.WaterLevelPolder)
                {
                    pnPoint.Z = location.WaterLevelPolder;
                }
            }
        }

        /// <summary>
        /// The river level must not exceed the river-side crest. Otherwise it cannot cross the
        /// outer slope, and this throws.
        /// </summary>
        private void ThrowWhenWaterLevelAboveDike(double waterLevelRiver, SurfaceLine2 surfaceLine)
        {
            // A level exactly at the crest is allowed.
            if (waterLevelRiver > surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z)
            {
                string criteria = string.Format("Phreatic water level should have an intersection with the dike at least once (phreatic line higher ({0:F2} m) than surface line ({1:F2}))",
                    waterLevelRiver,
                    surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z);
                throw new Exception(criteria);
            }
        }

        /// <summary>
        /// Throws when polder level lies above the polder-side crest. The polder-level crossing
        /// search would then have nothing to find.
        /// </summary>
        private void ThrowWhenWaterLevelPolderAboveDikeTopAtPolder(double polderLevel, SurfaceLine2 surfaceLine)
        {
            // A polder level equal to the crest is allowed.
            if (polderLevel > surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).Z)
            {
                string criteria = string.Format("Waterlevel ({0:0.00}) in polder higher than dike top at polder ({1:0.00}) in surface line {2}",
                    polderLevel,
                    GetDikeToeInward(surfaceLine).Z,
                    surfaceLine.Name);

                throw new Exception(criteria);
            }
        }

        /// <summary>
        /// Throws unless the drainage construction's middle x lies between the polder-side crest
        /// and the polder-side toe, and its z is at or below the surface there.
        /// </summary>
        private void ThrowWhenDrainageConstructionNotInsideDike(Location location, SurfaceLine2 surfaceLine)
        {
            double xCoordMiddleDrainageConstruction = location.XCoordMiddleDrainageConstruction;
            double zCoordMiddleDrainageConstruction = location.ZCoordMiddleDrainageConstruction;

            // Determine characteristics
            double levelAtMiddleDrainageConstruction = surfaceLine.Geometry.GetZAtX(xCoordMiddleDrainageConstruction);
            // The names say embankment material, but these are the polder-side toe and the
            // polder-side crest x. Together they bound the allowed drain position.
            double xCoordDikeEmbankmentMaterialAtPolder =
                surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;
            double xCoordDikeEmbankmentMaterialAtRiver =
                surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X;

            // Both bounds are inclusive.
            if ((xCoordMiddleDrainageConstruction > xCoordDikeEmbankmentMaterialAtPolder) ||
                (xCoordMiddleDrainageConstruction < xCoordDikeEmbankmentMaterialAtRiver))
            {
                string criteria =
                    string.Format(
                        "The middle of the drainage construction ({0:0.00}) must be situated between the dike top ({1:0.00}) and the dike toe at polder side ({2:0.00}) in surface line {3}",
                        xCoordMiddleDrainageConstruction,
                        xCoordDikeEmbankmentMaterialAtRiver,
                        xCoordDikeEmbankmentMaterialAtPolder,
                        surfaceLine.Name);
                throw new Exception(criteria);
            }

            // A drain exactly at the surface is allowed.
            if (zCoordMiddleDrainageConstruction > levelAtMiddleDrainageConstruction)
            {
                string criteria =
                    string.Format(
                        "The drainage construction ({0:0.00}) must be situated below surface line {1}",
                        zCoordMiddleDrainageConstruction,
                        surfaceLine.Name);
                throw new Exception(criteria);
            }
        }
    }
}
