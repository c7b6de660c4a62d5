/*
 * Builds pore-water pressure lines for a dike cross-section as point strings in x and z: the
 * phreatic line (PL1), a straight PL2 head line, and PL3 and PL4 in the aquifers. It works from a
 * location's surface line, characteristic points, water levels, leakage lengths and soil profile.
 * CreatePLLine picks a builder by line type. PL1 runs from the river level through the dike body
 * to the polder and is then kept below the surface. PL3 and PL4 decay exponentially from the dike
 * top at river toward PL2 and are capped where the uplift limit is passed. The last phreatic line
 * and PL2 are kept in fields, so CreatePLLine1 must run on the same instance before PL3 or PL4 for
 * a dike on clay; invalid input ends in a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Standard.Extensions;

namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// Not static: the fields below carry results from one Create call into the next. Reusing an
    /// instance for another location keeps the previous location's lines in these fields until they
    /// are overwritten.
    /// </summary>
    public class PlLinesCreatorWTI
    {
        /// <summary>
        /// Uplift factor passed to UpliftCalculatorWTI.CalculateHeadOfPLLine in DetermineMaxHead;
        /// the head returned for it is the limit against which PL3 and PL4 are compared and capped.
        /// </summary>
        private const double cUpliftFactorEquilibrium = 1.0;
        /// <summary>
        /// Tolerance in metres used by Equal, by the check that the river-level crossing lies at or
        /// riverward of the dike top at river, and as the step past the river crossing for sand
        /// dikes on clay.
        /// </summary>
        private const double cEpsilon = 0.001;
        /// <summary>
        /// Vertical gap in metres kept between a phreatic point and the surface above it, and the
        /// least offset applied wherever a custom offset below the surface is used.
        /// </summary>
        private const double cOffsetPhreaticLineBelowSurface = 0.01;
        /// <summary>
        /// Decimal places to which the level at the first inner phreatic point and the level at the
        /// dike top at polder are rounded before they are compared with the polder level.
        /// </summary>
        private const int cRoundDecimals = 6;
        /// <summary>
        /// Head of the current PL3 or PL4 at the dike toe at polder plus 20 m, or at the geometry
        /// end if that is nearer, written by CreatePLLine3Or4ForDikesOnClay and appended as-is when
        /// no uplift adjustment is made.
        /// </summary>
        private double HeadAtDikeToePolderPlus20M;
        /// <summary>
        /// Head of the current PL3 or PL4 at the last surface x; it may lie below the surface and
        /// is appended as the last point when no uplift adjustment is made.
        /// </summary>
        private double HeadAtEndOfGeometry;
        /// <summary>
        /// Last result of CreatePLLine1. DetermineMaxHead reads the phreatic level from it and the
        /// 1:100 end slope uses it as the reference when Pl2 is null, so it must be set before PL3
        /// or PL4 is built for a dike on clay.
        /// </summary>
        private GeometryPointString phreaticLine;
        /// <summary>
        /// Last result of CreatePLLine2For1DGeometry, empty or not. Only a null test decides
        /// whether the 1:100 end slope aims at the straight PL2 line or at the phreatic line; the
        /// zero-penetration path of CreatePLLine2 leaves this field as it was.
        /// </summary>
        private GeometryPointString Pl2; 

        /// <summary>
        /// Initializes a new instance of the <see cref="PlLinesCreatorWTI"/> class.
        /// </summary>
        public PlLinesCreatorWTI()
        {
            InitPLLinesCreator();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void InitPLLinesCreator()
        {
            IsUseOvenDryUnitWeight = false;
        }

        /// <summary>
        /// Gets or sets IsUseOvenDryUnitWeight
        /// </summary>
        public bool IsUseOvenDryUnitWeight { get; set; }

        /// <summary>
        /// Gets or sets Type of soil geometry
        /// </summary>
        public SoilGeometryType SoilGeometryType { get; set; }

        public Soil DikeEmbankmentMaterial { get; set; }

        public double? HeadInPLLine2 { get; set; }

        /// <summary>
        /// Passed to the uplift calculator as VolumicWeightOfWater; the constructor does not set
        /// it, so it is 0 until assigned.
        /// </summary>
        public double UnitWeightWater { get; set; }
        /// <summary>
        /// True takes WaterLevelRiver and false takes WaterLevelRiverLow as the river level that
        /// starts the phreatic line in CreatePLLine1.
        /// </summary>
        public bool Inwards { get; set; }

        #region Create pl lines

        /// <summary>
        /// CreatePLLine for given soil profile and surface line
        /// </summary>
        /// <param name="plLineType">PL1-4 type</param>
        /// <param name="location"></param>
        /// <returns>Geometrypoints as GeometryPointString</returns>
        public GeometryPointString CreatePLLine(PLLineType plLineType, Location location)
        {
            // Stays null for a type outside PL1 to PL4; the PL3 and PL4 builders also return null
            // for scenarios they do not handle, and null is returned without the coinciding-point
            // pass.
            GeometryPointString result = null;

            switch (plLineType)
            {
                case PLLineType.PL1:
                    result = this.CreatePLLine1(location);
                    break;
                case PLLineType.PL2:
                    result = this.CreatePLLine2(location);
                    break;
                case PLLineType.PL3:
                    result = this.CreatePLLine3(location);
                    break;
                case PLLineType.PL4:
                    result = this.CreatePLLine4(location);
                    break;
            }

            if (result != null)
            {
                // The builders can put two points at the same x, for example the uplift step adds
                // a point at the first exceedance and again in its calculation list; points closer
                // than 0.0001 m are merged here.
                LineHelper.DeleteCoinsidingPoints(result.Points, 0.0001);
            }
            
            return result;
        }

        /// <summary>
        /// Creates PL line 2. In case of zero penetration length, returns a 
        /// empty geometrypointstring.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <returns>PL line 2</returns>
        public GeometryPointString CreatePLLine2(Location location)
        {
            GeometryPointString result = null;
            // Either condition gives an empty line instead of calling the 1D builder, and then the
            // Pl2 field keeps whatever an earlier call stored.
            if (location.PenetrationLength.AlmostEquals(0) || double.IsNaN(location.HeadInPLLine2Outwards))
            {
                result = new GeometryPointString();
            }
            else
            {
                result = this.CreatePLLine2For1DGeometry(location);
            }
            
            return result;
        }

        /// <summary>
        /// Calculate PL-LineType 3 based on soil geometry and HeadInPLLine3 
        /// </summary>
        /// <param name="location"></param>
        /// <returns>PL-Line 3 in GeometryPointString</returns>
        public GeometryPointString CreatePLLine3(Location location)
        {
            // Clay foundations use the leakage-length model, ClayDikeOnSand gets the plain
            // four-point line, and any other scenario such as SandDikeOnSand returns null.
            switch (location.DikeSoilScenario)
            {
                case DikeSoilScenario.ClayDikeOnClay:
                case DikeSoilScenario.SandDikeOnClay:
                    return CreatePLLine3Or4ForDikesOnClay(location.HeadInPLLine3, PLLineType.PL3, location);
                case DikeSoilScenario.ClayDikeOnSand:
                    return createPLLine3ForClayDikeOnSand(location);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Calculate PL-LineType 4 based on soil geometry and HeadInPLLine4 
        /// </summary>
        /// <param name="location"></param>
        /// <returns>PL-Line 4 in GeometryPointString</returns>
        public GeometryPointString CreatePLLine4(Location location)
        {
            // PL4 exists only for dikes on clay, built like PL3 but from HeadInPLLine4 and the
            // in-between aquifer; every other scenario returns null.
            switch (location.DikeSoilScenario)
            {
                case DikeSoilScenario.ClayDikeOnClay:
                case DikeSoilScenario.SandDikeOnClay:
                    return CreatePLLine3Or4ForDikesOnClay(location.HeadInPLLine4, PLLineType.PL4, location);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Determine intersectionpoint between waterlevel and dike. Return null if no intersection
        /// </summary>
        /// <param name="waterLevelRiver">double</param>
        /// <param name="surfaceline">SurfaceLine</param>
        /// <returns>Point</returns>
        public GeometryPoint DetermineIntersectionBetweenWaterLevelAndDike(double waterLevelRiver, SurfaceLine2 surfaceline)
        {
            // Wraps the outer-slope search and copies the result with y set to 0, so every
            // phreatic point lies in the x-z plane.
            GeometryPoint point = this.DetermineIntersectionBetweenTaludRiverSideAndWaterLevel(waterLevelRiver, surfaceline);
            if (point != null)
            {
                return new GeometryPoint(point.X, 0, point.Z);
            }
            
            return null;
        }
        
        /// <summary>
        /// Intersects projected level with the slope on riverside of dike
        /// </summary>
        /// <param name="level">The level on the water level (either lower or higher)</param>
        /// <param name="surfaceline">The surface line</param>
        /// <returns>GeometryPoint with intersection. If not intersected: null</returns>
        public GeometryPoint DetermineIntersectionBetweenTaludRiverSideAndWaterLevel(double level, SurfaceLine2 surfaceline)
        {
            Line waterLevelLine = new Line();

            // The horizontal water line spans from the surface level outside to the surface level
            // inside.
            double minimumX = surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelOutside).X;
            double maximumX = surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside).X;

            waterLevelLine.CreateHorizontalZLine(minimumX, maximumX, level);

            // Throws before searching when the level is above the dike top at river, so a null
            // result below means the crossing lies landward of the dike top rather than above the
            // crest.
            this.ThrowWhenWaterLevelAboveDike(level, surfaceline);

            GeometryPointString copyOfGeometry = new GeometryPointString();
            // Points with a NaN x are left out before looking for the x where the surface reaches
            // the level.
            copyOfGeometry.Points.AddRange(surfaceline.Geometry.Points.Where(p => !double.IsNaN(p.X)));

            // we need to make sure we have the correct one (now the first) if there are multiple intersections with the geometry. 
            // This might be a problem in some situations.

            double xBeginOfDikeWhereLevelIntersects = copyOfGeometry.GetXAtZ(level, double.MinValue);
            // The crossing is accepted up to 0.001 m landward of the dike top at river; one
            // farther inland gives null, which makes CreatePLLine1 throw.
            if (xBeginOfDikeWhereLevelIntersects <= surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).X + cEpsilon)
            {
                return new GeometryPoint(xBeginOfDikeWhereLevelIntersects, 0, level);
            }
            
            return null;
        }

        /// <summary>
        /// Finds where a straight line of slope 1:slopeOfObliqueLine through the start point meets
        /// the reference: the straight PL2 line when Pl2 is set, otherwise the stored phreatic
        /// line. The line tilts toward the reference, so with slope 100 it drops 1 m per 100 m when
        /// the reference at the start x lies below the start point and rises otherwise. Returns
        /// null when nothing is crossed.
        /// </summary>
        public GeometryPoint DetermineIntersectionBetweenPl2Or1AndFinalSlope100OfPl3(GeometryPoint firstPointOfObliqueLine, double slopeOfObliqueLine, Location location)
        {
            Line objectLine = new Line();

            double direction;
            // direction is -1 when the reference head at the start x lies below the start point,
            // so the oblique line heads down toward it, and +1 otherwise; the same test is made
            // against PL2 or against the phreatic line.
            if(Pl2 != null)
            {
                if (this.CalculateHeadPl2AtX(location, firstPointOfObliqueLine.X) < firstPointOfObliqueLine.Z)
                {
                    direction = -1;
                }
                else
                {
                    direction = +1;
                }
            }
            else
            {
                if (this.phreaticLine.GetZAtX(firstPointOfObliqueLine.X) < firstPointOfObliqueLine.Z)
                {
                    direction = -1;
                }
                else
                {
                    direction = +1;
                }
            }

            
            // left point
            double xOfLeftPoint = firstPointOfObliqueLine.X - 10000;
            // End points 10000 m to both sides make the oblique line long enough to reach any
            // crossing. Example: start (60, 3.0), slope 100 and direction -1 give z 103.0 at x
            // -9940 and z -97.0 at x 10060.
            double zOfLeftPoint = firstPointOfObliqueLine.Z + direction * (xOfLeftPoint - firstPointOfObliqueLine.X) / slopeOfObliqueLine;

            // right point
            double xOfRightPoint = firstPointOfObliqueLine.X + 10000;
            double zOfRightPoint = firstPointOfObliqueLine.Z + direction * (xOfRightPoint - firstPointOfObliqueLine.X)/slopeOfObliqueLine;

            objectLine.SetBeginAndEndPoints(new GeometryPoint(xOfLeftPoint, 0, zOfLeftPoint), new GeometryPoint(xOfRightPoint, 0, zOfRightPoint));
            Line determinatingLine = new Line();
            if(Pl2 != null)
            {                   
                // left point
                double xPl2OfLeftPoint = firstPointOfObliqueLine.X - 10000;
                // PL2 is a straight line, so its heads at the same far x values give the whole
                // reference as one segment.
                double zPl2OfLeftPoint = this.CalculateHeadPl2AtX(location, xPl2OfLeftPoint);

                // right point
                double xPl2OfRightPoint = firstPointOfObliqueLine.X + 10000;
                double zPl2OfRightPoint = this.CalculateHeadPl2AtX(location, xPl2OfRightPoint);

                determinatingLine.SetBeginAndEndPoints(new GeometryPoint(xPl2OfLeftPoint, 0, zPl2OfLeftPoint), new GeometryPoint(xPl2OfRightPoint, 0, zPl2OfRightPoint));

                GeometryPoint intersectPoint;

                // A NaN x from GetIntersectPoint means no crossing; the PL2 branch then falls
                // through to return null.
                intersectPoint = LineHelper.GetIntersectPoint(determinatingLine, objectLine, PointType.Cross);
                if (!double.IsNaN(intersectPoint.X))
                {
                    return new GeometryPoint(intersectPoint.X, 0, intersectPoint.Z);
                }

            }
            else 
            {
                // Only the phreatic line landward of the start x is searched, segment by segment,
                // and the first crossing in point order is returned.
                GeometryPointString phreaticLinePart = this.phreaticLine.GetPart(firstPointOfObliqueLine.X, firstPointOfObliqueLine.X + 10000);
                for (int i = 0; i < phreaticLinePart.Points.Count - 1; i++)
                {
                    determinatingLine = new Line(phreaticLinePart[i], phreaticLinePart[i + 1]);
                    GeometryPoint intersectPoint = LineHelper.GetIntersectPoint(determinatingLine, objectLine, PointType.Cross);
                    if (!double.IsNaN(intersectPoint.X))
                    {
                        return new GeometryPoint(intersectPoint.X, 0, intersectPoint.Z);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Equality within cEpsilon: 2.0000 and 2.0009 are equal, 2.0000 and 2.0010 are not, since
        /// the difference must be strictly below 0.001.
        /// </summary>
        public static bool Equal(double aValue1, double aValue2)
        {
            if (Math.Abs(aValue1 - aValue2) < cEpsilon)
                return true;
            return false;
        }

        /// <summary>
        /// Create phreatic line for a location.
        /// 
        /// Calculation follows Hydraulic boundary condition document.
        /// </summary>
        /// <param name="location">location.</param>
        /// <returns></returns>
        public GeometryPointString CreatePLLine1(Location location)
        {
            // Points 12 and 16 are the dike top at river and at polder; points at their x are
            // added near the end of this method.
            GeometryPoint pnt12 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            GeometryPoint pnt16 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            // Smallest non-NaN x of the surface line, where the phreatic line starts at river
            // level.
            double minimumX = ((GeometryPointString) location.Surfaceline.Geometry).Points.Where(p => !double.IsNaN(p.X)).OrderBy(p => p.X).First().X;

            GeometryPointString phreaticLine = new GeometryPointString();

            double waterLevelRiver;
            if (this.Inwards)
            {
                waterLevelRiver = location.WaterLevelRiver;
            }
            else
            {
                waterLevelRiver = location.WaterLevelRiverLow;
            }

            // EnsureWaterLevelIsAboveRiverBottom returns NaN only for a NaN input, so a NaN level
            // is left as it is and a real level below the surface level outside is raised to it.
            if (!double.IsNaN(this.EnsureWaterLevelIsAboveRiverBottom(waterLevelRiver, location.Surfaceline)))
            {
                waterLevelRiver = this.EnsureWaterLevelIsAboveRiverBottom(waterLevelRiver, location.Surfaceline);
            }
            
            phreaticLine.Points.Add(new GeometryPoint(minimumX, 0, waterLevelRiver));
            
            GeometryPoint intersectionPoint = null;
            
            // The second point is where the river level meets the outer slope; without it the dike
            // body has no starting point, so a missing crossing ends the calculation with an
            // exception.
            intersectionPoint = this.DetermineIntersectionBetweenWaterLevelAndDike(waterLevelRiver, location.Surfaceline);

            if (intersectionPoint == null)
            {
                string msg = "DetermineIntersectionBetweenWaterLevelAndDike failed";
                throw new System.Exception(msg);
            }

            // The crossing is not added when the list already contains it, which keeps the start
            // point from being doubled.
            if (!phreaticLine.Points.Contains(intersectionPoint))
            {
                phreaticLine.Points.Add(intersectionPoint);
            }
            
            // Order matters: the inside-dike step appends after the river crossing, and the
            // shoulder and polder step reads the last point to see whether the line already
            // reaches the largest surface x at polder level.
            this.CreatePhreaticLineSegmentsInsideDikeForRingtoetsWti2017(phreaticLine, location);
            this.CreatePhreaticLineSegmentsInShoulderAndPolderForRingtoetsWti2017(phreaticLine, location);

            phreaticLine.CondensePoints();
            // Points below polder level are raised before the surface check; the check runs again
            // after the crest points are added, because those take a minimum level that can lie
            // above the surface.
            this.ValidatePhreaticAboveWaterLevelPolder(phreaticLine, location);
            this.ValidatePhreaticLineBelowDike(phreaticLine, location);
            phreaticLine.CondensePoints();
            phreaticLine.SortPointsByXAscending();
            
            // Interpolate pl1 on y-satandard because geometry files can have a difference in y-direction
            double zCoordinatePlLine1 = phreaticLine.GetZAtX(pnt12.X);

            // For German cases the phreatic line must be above a certain minimum value
            double tempWaterLevelAtDike = Math.Max(zCoordinatePlLine1, location.MinimumLevelPhreaticLineAtDikeTopRiver);
            // The crest point takes the higher of the interpolated phreatic level and
            // MinimumLevelPhreaticLineAtDikeTopRiver; interpolated 3.2 with minimum 3.5 gives 3.5.
            // It is appended and sorting puts it in place.
            phreaticLine.Points.Add(new GeometryPoint(pnt12.X, 0, tempWaterLevelAtDike));                 //// 1 & 4

            phreaticLine.SortPointsByXAscending();

            // Only sand dikes with default offsets get a point at the dike top at polder, built
            // the same way from MinimumLevelPhreaticLineAtDikeTopPolder.
            if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay || location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand)
            {
                if (location.UseDefaultOffsets)
                {
                    double zCoordinatePlLine5 = phreaticLine.GetZAtX(pnt16.X);
                    double plLine5Z = Math.Max(zCoordinatePlLine5, location.MinimumLevelPhreaticLineAtDikeTopPolder);
                    phreaticLine.Points.Add(new GeometryPoint(pnt16.X, 0, plLine5Z));                     // 5
                    phreaticLine.SortPointsByXAscending();
                }
            }
            
            this.ValidatePhreaticLineBelowDike(phreaticLine, location);
            phreaticLine.CondensePoints();
            // Stored so the PL3 and PL4 uplift capping and the 1:100 end slope can read it later.
            this.phreaticLine = phreaticLine;

            return phreaticLine;
        }

        /// <summary>
        /// Example: river level -1.2 with surface level outside at -0.5 returns -0.5; a level of
        /// 2.0 is returned unchanged, and NaN passes through.
        /// </summary>
        public double EnsureWaterLevelIsAboveRiverBottom(double riverLevel, SurfaceLine2 surfaceline)
        {
            if (!double.IsNaN(riverLevel))
            {
                double zCoordinateSurfaceLevelOutside = surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelOutside).Z;
                riverLevel = Math.Max(zCoordinateSurfaceLevelOutside, riverLevel);
            }

            return riverLevel;
        }

        /// <summary>
        /// Gets the characteristic point 'shoulder base inside' if defined, else 'dike toe at polder'
        /// </summary>
        /// <param name="surfaceline">surfaceline.</param>
        /// <returns></returns>
        public GeometryPoint GetDikeToeInward(SurfaceLine2 surfaceline)
        {
            if (SurfaceLine2Extensions.IsDefined(surfaceline, CharacteristicPointType.ShoulderBaseInside))
            {
                return surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseInside);
            }
            
            return surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
        }

        /// <summary>
        /// returns the soil under a point in 2D geometry.
        /// </summary>
        /// <param name="soilProfile2D">soilProfile2D</param>
        /// <param name="xCoordinate">x coordinate</param>
        /// <returns>soil profile</returns>
        private SoilProfile1D GetSoilProfileBelowPoint(SoilProfile2D soilProfile2D, double xCoordinate)
        {
            return soilProfile2D.GetSoilProfile1D(xCoordinate);
        }

        /// <summary>
        /// Creates PL line 2 from the soil profile below the dike top at polder.
        /// </summary>
        /// <param name="location">location</param>
        /// <returns>polygon</returns>
        private GeometryPointString CreatePLLine2For1DGeometry(Location location)
        {
            GeometryPointString plLine2 = new GeometryPointString();

            // For a 2D profile the 1D column under the dike top at polder is taken; otherwise the
            // location's own 1D profile is used.
            SoilProfile1D actualSoilProfile = location.SoilProfile2D != null ? this.GetSoilProfileBelowPoint(location.SoilProfile2D, location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X) : location.SoilProfile1D;

            if (actualSoilProfile != null)
            {
                // A profile without aquifers throws; a null profile skips all of this and stores
                // an empty line.
                IList<SoilLayer1D> aquiferLayers = actualSoilProfile.GetAquiferLayers();

                if (aquiferLayers.Count == 0)
                {
                    string msg = "Soil profile contains no aquifer layers.";
                    throw new Exception(msg);
                }

                if ((location.PenetrationLength > 0) && (aquiferLayers.Count > 0))
                {
                    // Relevant layers have their top above the bottom aquifer's top and, when an
                    // in-between aquifer exists, below its top.
                    var relevantAquiferLayers = actualSoilProfile.Layers.Cast<SoilLayer1D>()
                        .Where(layer => ((actualSoilProfile.InBetweenAquiferLayer == null || 
                                          layer.TopLevel < actualSoilProfile.InBetweenAquiferLayer.TopLevel) && 
                                          layer.TopLevel > actualSoilProfile.BottomAquiferLayer.TopLevel))
                                          .ToList();

                    if (relevantAquiferLayers.Count > 0)
                    {
                        // height is the bottom aquifer top raised by the penetration length.
                        // Example: aquifer top -10 and penetration 2 give -8; with the first
                        // relevant layer's top at -6, -8 <= -6 holds and the line is built, while
                        // penetration 5 (height -5) leaves it empty.
                        double height = actualSoilProfile.BottomAquiferLayer.TopLevel + location.PenetrationLength;

                        // for some geometries this can give problems (like 0.1 2 0.1 3) so only process if there is a contact point
                        if (height <= relevantAquiferLayers.First().TopLevel)
                        {
                            // Just two points, at the first and last non-NaN surface x, with the
                            // corrected outward and inward heads; CalculateHeadPl2AtX rebuilds
                            // this same straight line from the same values.
                            plLine2.Points.Add(new GeometryPoint(location.Surfaceline.Geometry.Points.Where(p=> !double.IsNaN(p.X)).First().X, 0, location.CorrectedHeadInPLLine2Outwards));

                            plLine2.Points.Add(new GeometryPoint(location.Surfaceline.Geometry.Points.Where(p => !double.IsNaN(p.X)).Last().X, 0, location.CorrectedHeadInPLLine2Inwards));
                        }
                    }
                }
            }

            // Stored even when empty; being non-null is what makes the PL3 and PL4 end slope aim
            // at the PL2 line.
            this.Pl2 = plLine2;
            return plLine2;
        }

        /// <summary>
        /// Calculated PL lines 3 and 4 for ClayDikeOnSand scenario
        /// result is the input surfaceline is copied.
        /// </summary>
        /// <param name="location">location</param>
        /// <returns></returns>
        private GeometryPointString createPLLine3ForClayDikeOnSand(Location location)
        {
            var plLine3 = new GeometryPointString();
            var surfacelineGeometry = ((GeometryPointString)location.Surfaceline.Geometry);

            // values normally also used for PL line4
            if (!SurfaceLine2Extensions.HasAnnotation(location.Surfaceline, CharacteristicPointType.DikeToeAtRiver))
            {
                throw new System.Exception("Characteristic point \"dike toe at river\" is not defined.");
            }

            // point 1
            var point1 = new GeometryPoint();
            // Points 1 and 2 keep the river level from the first surface x to the dike toe at
            // river; points 3 and 4 lie on the surface at the dike toe at polder and at the last
            // surface point, so between the toes the line runs straight from river level to the
            // inner toe.
            point1.X = surfacelineGeometry.Points.Where(p => !double.IsNaN(p.X)).First().X;
            point1.Z = location.WaterLevelRiver;
            plLine3.Points.Add(point1);

            // point 2
            var point2 = new GeometryPoint();
            point2.X = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).X;
            point2.Z = location.WaterLevelRiver;
            plLine3.Points.Add(point2);

            // point 3
            var point3 = new GeometryPoint();
            point3.X = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;
            point3.Z = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).Z;
            plLine3.Points.Add(point3);

            // point 4
            var point4 = new GeometryPoint();
            point4.X = surfacelineGeometry.Points.Where(p => !double.IsNaN(p.X)).Last().X;
            point4.Z = surfacelineGeometry.Points.Where(p => !double.IsNaN(p.X)).Last().Z;
            plLine3.Points.Add(point4);

            plLine3.CondensePoints();
            return plLine3;
        }

        /// <summary>
        /// Create line for PL-line 3 or 4 using line1D1D
        /// </summary>
        /// <param name="headOutside">head outside</param>
        /// <param name="plLineType">plLineType</param>
        /// <param name="location"></param>
        /// <returns>GeometryPointString for PL line 3 or 4</returns>
        private GeometryPointString CreatePLLine3Or4ForDikesOnClay(double headOutside, PLLineType plLineType, Location location)
        {
            GeometryPointString plLine = new GeometryPointString();
            var surfacelineGeometry = (GeometryPointString)location.Surfaceline.Geometry;
            // xmin and xmax are the first and last non-NaN points in list order, not found by
            // sorting.
            double xmin = surfacelineGeometry.Points.Where(p => !double.IsNaN(p.X)).First().X;
            double xmax = surfacelineGeometry.Points.Where(p => !double.IsNaN(p.X)).Last().X;
            double headInPLLine2Outwards = location.CorrectedHeadInPLLine2Outwards;

            GeometryPoint topDikeAtRiverCharacteristicPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            GeometryPoint dikeToeAtRiverCharacteristicPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver);
            GeometryPoint dikeTopAtPolderCharacteristicPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            GeometryPoint dikeToeAtPolderCharacteristicPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            
            // The four characteristic points are fetched above, but these checks throw a message
            // naming the missing one before any of them is used.
            if (!SurfaceLine2Extensions.HasAnnotation(location.Surfaceline, CharacteristicPointType.DikeToeAtRiver))
            {
                throw new System.Exception("Characteristic point \"dike toe at river\" is not defined.");
            }
            
            if (!SurfaceLine2Extensions.HasAnnotation(location.Surfaceline, CharacteristicPointType.DikeTopAtRiver))
            {
                throw new System.Exception("Characteristic point \"dike top at river\" is not defined.");
            }
            
            if (!SurfaceLine2Extensions.HasAnnotation(location.Surfaceline, CharacteristicPointType.DikeTopAtPolder))
            {
                throw new System.Exception("Characteristic point \"dike top at polder\" is not defined.");
            }
            
            if (!SurfaceLine2Extensions.HasAnnotation(location.Surfaceline, CharacteristicPointType.DikeToeAtPolder))
            {
                throw new System.Exception("Characteristic point \"dike toe at polder\" is not defined.");
            }

            // The column under the dike top at polder decides the aquifer here; the uplift limit
            // later takes a column at each x.
            SoilProfile1D actualSoilProfile = location.SoilProfile2D != null ? this.GetSoilProfileBelowPoint(location.SoilProfile2D, dikeTopAtPolderCharacteristicPoint.X) : location.SoilProfile1D;

            if (null == actualSoilProfile)
            {
                throw new Exception("No soil profile is present.");
            }

            // Throws when the profile lacks the layer for this line type, so the null test below
            // only adds the leakage-length condition.
            SoilLayer1D aquiferLayer = GetRelevantAquiferLayer(plLineType, actualSoilProfile, location);

            // Without an inward PL3 leakage length the line stays empty and is returned after
            // condensing.
            if (aquiferLayer != null && !double.IsNaN(location.LeakageLengthInwardsPl3))
            {
                if (double.IsNaN(headInPLLine2Outwards))
                {
                    //If headInPLLine2Outwards is not provided (NaN), use waterlevel polder instead of headInPLLine2Outwards
                    headInPLLine2Outwards = location.WaterLevelPolder;
                }

                // Points 1 and 2 keep headOutside from the first surface x to the dike toe at
                // river; point 3 at the dike top at river takes the level from
                // CalculateHeadPL3OrPL4AtTopDikeOutside, and points 4 and 5 follow the decay
                // inland from there.
                plLine.Points.Add(new GeometryPoint(xmin, 0, headOutside));    // 1
                plLine.Points.Add(new GeometryPoint(dikeToeAtRiverCharacteristicPoint.X, 0, headOutside));   // 2
                double zAtTopDikeOutside = this.CalculateHeadPL3OrPL4AtTopDikeOutside(location, plLineType);

                plLine.Points.Add(new GeometryPoint(topDikeAtRiverCharacteristicPoint.X, 0, zAtTopDikeOutside)); // 3

                double headAtDikeTopAtPolder = this.CalculateHeadPL3OrPL4AtX(location, plLineType, dikeTopAtPolderCharacteristicPoint.X);
                plLine.Points.Add(new GeometryPoint(dikeTopAtPolderCharacteristicPoint.X, 0, headAtDikeTopAtPolder));  // 4
                
                double headAtDitchDikeSide = this.CalculateHeadPL3OrPL4AtX(location, plLineType, dikeToeAtPolderCharacteristicPoint.X);
                plLine.Points.Add(new GeometryPoint(dikeToeAtPolderCharacteristicPoint.X, 0, headAtDitchDikeSide));  // 5

                // x is calculated as: min of (dikeToeAtPolderCharacteristicPoint.X + 20 and the end of the geometry). 
                double xForHeadPlus20m = Math.Min(dikeToeAtPolderCharacteristicPoint.X + 20, xmax);
                // Both stored heads use the same x rule as the fallback branch of
                // AdjustLineDueToUpliftForRingtoetsWti2017Method, so its points land where these
                // heads were computed. Example: toe at 40 and surface end at 52 give x 52 for
                // both.
                this.HeadAtDikeToePolderPlus20M = this.CalculateHeadPL3OrPL4AtX(location, plLineType, xForHeadPlus20m);

                // The head caluclated might below the surfaceline, this is corrected during creation of the plline3 or plline 4.
                this.HeadAtEndOfGeometry = this.CalculateHeadPL3OrPL4AtX(location, plLineType, xmax);
                // Appends the polder-side tail; it needs this.phreaticLine from CreatePLLine1 for
                // the uplift limit.
                this.AdjustLineDueToUpliftForRingtoetsWti2017Method(plLine, plLineType, location);
            }

            plLine.CondensePoints();

            return plLine;
        }


        /// <summary>
        /// Calculates the head at pl2 (observation) for a given x
        /// </summary>
        /// <param name="location">a location.</param>
        /// <param name="x">the given x.</param>
        /// <returns>The calculated head at pl2</returns>
        private double CalculateHeadPl2AtX(Location location, double x)
        {
            // The PL2 line runs between the first and last non-NaN surface x with the corrected
            // outward head at the outer end and the inward head at the inner end, and continues
            // linearly past both.
            double xOutside = location.Surfaceline.Geometry.Points.Where(p => !double.IsNaN(p.X)).First().X;
            double xInside = location.Surfaceline.Geometry.Points.Where(p => !double.IsNaN(p.X)).Last().X; ;
            
            // Example: xOutside 0, xInside 100, heads 2.0 and 1.0 give slope (2.0 - 1.0) / (0 -
            // 100) = -0.01, so at x 50 the head is 2.0 - 0.5 = 1.5.
            double slope = (location.CorrectedHeadInPLLine2Outwards - location.CorrectedHeadInPLLine2Inwards) / (xOutside - xInside);
            double headAtDomainReal = location.CorrectedHeadInPLLine2Outwards + slope * (x - xOutside);
            return headAtDomainReal;
        }

        /// <summary>
        /// Calculates the head for pl3 or pl4(observation) for a given x
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="plLineType">Type (pl3 or pl4) of PL line.</param>
        /// <param name="x">Specify the locattion.</param>
        /// <returns>The head for pl3 or pl4 at x </returns>
        private double CalculateHeadPL3OrPL4AtX(Location location, PLLineType plLineType, double x)
        {
            double leakageLengthInwards;
            // PL3 and PL4 differ only in the leakage lengths read here and in
            // CalculateHeadPL3OrPL4AtTopDikeOutside.
            if (plLineType == PLLineType.PL3)
            {
                leakageLengthInwards = location.LeakageLengthInwardsPl3;
            }
            else
            {
                leakageLengthInwards = location.LeakageLengthInwardsPl4;
            }

            double zAtTopDikeOutside = this.CalculateHeadPL3OrPL4AtTopDikeOutside(location, plLineType);

            GeometryPoint topDikeAtRiverCharacteristicPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            double headPl2AtLocationTopDikeRiver = this.CalculateHeadPl2AtX(location, topDikeAtRiverCharacteristicPoint.X);
            double headPl2AtLocation = this.CalculateHeadPl2AtX(location, x);

            double distanceX = x - topDikeAtRiverCharacteristicPoint.X;
            // The excess of the top head over PL2 decays with distance from the dike top at river
            // and is added to PL2 at x, so at the dike top the result is the top head itself.
            // Example: excess 2.0 m, leakage length 100 m, 100 m inland gives 2.0 × e^-1 ≈ 0.74 m
            // above PL2 there.
            double headWithPl3AndOrPl4 = (zAtTopDikeOutside - headPl2AtLocationTopDikeRiver) * Math.Pow(Math.E, (-distanceX / leakageLengthInwards)) + headPl2AtLocation;
            return headWithPl3AndOrPl4;
        }

        /// <summary>
        /// Calculates the head in a PLline at the top of the dike at river side. 
        /// Location of top is determined by x of the characteristic point.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="plLineType">Type of PL line.</param>
        /// <returns>the z value</returns>
        private double CalculateHeadPL3OrPL4AtTopDikeOutside(Location location, PLLineType plLineType)
        {
            double leakageLengthInwards;
            double leakageLengthOutwards;

            if (plLineType == PLLineType.PL3)
            {
                leakageLengthInwards = location.LeakageLengthInwardsPl3;
                leakageLengthOutwards = location.LeakageLengthOutwardsPl3;
            }
            else
            {
                leakageLengthInwards = location.LeakageLengthInwardsPl4;
                leakageLengthOutwards = location.LeakageLengthOutwardsPl4;
            }

            // The average river level is the reference when given; otherwise the corrected outward
            // PL2 head is.
            double directWaterLevel = !double.IsNaN(location.WaterLevelRiverAverage) ? location.WaterLevelRiverAverage : location.CorrectedHeadInPLLine2Outwards;

            GeometryPoint topDikeAtRiverCharacteristicPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            double headPl2AtLocationTopDikeRiver = this.CalculateHeadPl2AtX(location, topDikeAtRiverCharacteristicPoint.X);
            // The river level's excess over the reference is shared by the outward-to-inward
            // leakage ratio and added to PL2 at the dike top. Example: river 5.0, reference 1.0
            // and equal leakage lengths give 4.0 / (1 + 1) = 2.0 m above PL2 there.
            return ((location.WaterLevelRiver - directWaterLevel) / (1 + leakageLengthOutwards / leakageLengthInwards)) + headPl2AtLocationTopDikeRiver;
        }

        /// <summary>
        /// This method will calculate the headat the coordinates and return the max head.
        /// </summary>
        /// <param name="xCoor"></param>
        /// <param name="plLineType"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        private double DetermineMaxHead(double xCoor, PLLineType plLineType, Location location)
        {
            // For a 2D profile the column at this x is used, so the uplift limit can change along
            // the polder.
            SoilProfile1D soilProfile = location.SoilProfile2D != null ? this.GetSoilProfileBelowPoint(location.SoilProfile2D, xCoor) : location.SoilProfile1D;
            SoilLayer1D aquiferLayer = null;
            // Any exception from the aquifer lookup returns double.MaxValue, so this x never
            // counts as exceeding uplift and Math.Min in the callers keeps the PL3 or PL4 head.
            try
            {
                aquiferLayer = GetRelevantAquiferLayer(plLineType, soilProfile, location);
            }
            catch
            {
                // If the soilprofile is not intersecting the waterlevel due to an invalid geometry, the head can go as much as possible.
                return double.MaxValue;
            }
            // The phreatic level comes from the stored PL1 at this x and the surface level from
            // the column top; the aquifer top serves both as the evaluated layer top and as the
            // uplift top level.
            var upLiftCalculator = new UpliftCalculatorWTI
            {
                PhreaticLevel = this.phreaticLine.GetZAtX(xCoor),
                SoilProfile = soilProfile,
                SurfaceLevel = soilProfile.TopLevel,
                TopOfLayerToBeEvaluated = aquiferLayer.TopLevel,
                UpLiftTopLevel = aquiferLayer.TopLevel,
                VolumicWeightOfWater = this.UnitWeightWater
            };

            // Callers treat this head as the uplift limit: a PL3 or PL4 head above it counts as
            // exceeding the uplift criterion.
            double maximumhead = upLiftCalculator.CalculateHeadOfPLLine(cUpliftFactorEquilibrium);
            return maximumhead;
        }

        /// <summary>
        /// If the uplift criterium is exceeded, the plline3 and plline4 will decrease. 
        /// Adjusted line is a combined icw bligh method.
        /// 
        /// In case of the the method uses a maximum extended final slope of 1:100
        /// If calculations below "dike toe at polder + 20" the redistribution should not give levels below the surfaceline.
        /// logic three cases:
        /// 
        /// case 1 uplift criterion is never exceeded == pl3 line does not change, but bligh method is added for completeness
        /// case 2 uplift criterion is exceeded only in a part of geometry == pl3 line will be adjusted, at this point end of geometry and the other point use bligh method to get an end level.
        /// case 3 uplift criterion is exceeded along the entire geometry == bligh method is used for the entire geometry.
        /// 
        /// </summary>
        /// <param name="plLine">The pl line.</param>
        /// <param name="plLineType">Type of the pl line.</param>
        /// <param name="location">The location.</param>
        private void AdjustLineDueToUpliftForRingtoetsWti2017Method(GeometryPointString plLine, PLLineType plLineType, Location location)
        {
            // L16 and L17 are the ditch's dike-side point and its bottom at dike side; both need a
            // real x for a ditch to count here.
            GeometryPoint pointLocationL16 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);
            GeometryPoint pointLocationL17 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchDikeSide);

            double headPlLine3OrPlLine4 = 0;
            double headUpliftMustBeHigher = 0;
            double xFinalSlopeBlighMethod = 0;
            double extendedLengthOfFinalSlope = 20; // m
            // The scan runs from the dike toe at polder to the last non-NaN surface x.
            double maxXGeometry = ((GeometryPointString)location.Surfaceline.Geometry).Points.Where(p => !double.IsNaN(p.X)).Last().X;
            double minXGeometry = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;

            bool upliftCriterionExceeded = false;

            bool isDitchPresent = pointLocationL16 != null && !double.IsNaN(pointLocationL16.X) && pointLocationL17 != null && !double.IsNaN(pointLocationL17.X);
             
            int i;

            double stepX;

            // Starting half a step before the toe makes the first test land on the toe. Example:
            // toe at 30 and end at 50 test x = 30, 30.5, ... 49.5 and stop at the first
            // exceedance; the end x itself is never tested.
            double xMaximumHead = minXGeometry - 0.5;
            while (!upliftCriterionExceeded && xMaximumHead + 0.5 < maxXGeometry)
            {
                xMaximumHead += 0.5;
                headUpliftMustBeHigher = this.DetermineMaxHead(xMaximumHead, plLineType, location);
                headPlLine3OrPlLine4 = this.CalculateHeadPL3OrPL4AtX(location, plLineType, xMaximumHead);
                upliftCriterionExceeded = headPlLine3OrPlLine4 > headUpliftMustBeHigher;
            }
            
            if (upliftCriterionExceeded)
            {
                // An exceedance landward of the ditch's dike side is moved back to that side and
                // the limit recomputed there; the head from the scan is not recomputed.
                if (isDitchPresent && xMaximumHead > pointLocationL16.X)
                {
                    xMaximumHead = pointLocationL16.X;
                    headUpliftMustBeHigher = this.DetermineMaxHead(xMaximumHead, plLineType, location);
                }
            }

            // With no exceedance, or with AdjustPl3And4ForUplift off, the else branch only appends
            // the two stored heads; otherwise the polder part is rebuilt as the lower of line head
            // and uplift limit.
            if (upliftCriterionExceeded && location.AdjustPl3And4ForUplift)
            {
                // step 1 determine the x-coordinate where the pl3 is just lower then the uplift. Note we assume the max head is just 20 meter outside of the polder. 
                xFinalSlopeBlighMethod = xMaximumHead + extendedLengthOfFinalSlope;

                // With a ditch the 20 m extension is measured from the ditch's dike side instead
                // of the exceedance, and either way it stops at the end of the geometry.
                if (isDitchPresent)
                {
                    xFinalSlopeBlighMethod = pointLocationL16.X + extendedLengthOfFinalSlope;
                }

                if (xFinalSlopeBlighMethod > maxXGeometry)
                {
                    xFinalSlopeBlighMethod = maxXGeometry;
                }

                // Uplift limit at the end of the extension, used both to test that point and to
                // cap it.
                double headUpliftMustBeHigherAt30M = this.DetermineMaxHead(xFinalSlopeBlighMethod, plLineType, location);

                // step 2 calculate the head at 30 (final slope of 1:30) meter based on the pl3. -  polder side up until the maxX of the surfaceline.
                double headPl3AtX30 = this.CalculateHeadPL3OrPL4AtX(location, plLineType, xFinalSlopeBlighMethod);

                bool upliftNow30IsExceeded = headPl3AtX30 > headUpliftMustBeHigherAt30M;

                // If the line still exceeds uplift at the extension end, the last two points, the
                // dike top and dike toe at polder added by CreatePLLine3Or4ForDikesOnClay, are
                // removed.
                if (upliftNow30IsExceeded)
                {
                    plLine.Points.Remove(plLine.Points.Last());
                    plLine.Points.Remove(plLine.Points.Last());
                }

                // end of the geometry we want the lower of: a) the pl3 head b) the blighline
                double headTemp = this.CalculateHeadPL3OrPL4AtX(location, plLineType, xMaximumHead);
                headTemp = Math.Min(headTemp, headUpliftMustBeHigher);
                var pointUpliftEndPart1 = new GeometryPoint(xMaximumHead, 0, headTemp);

                // When the first exceedance is at the toe itself, the current last point is
                // dropped so the capped point at that x takes its place.
                if (Math.Abs(xMaximumHead - minXGeometry) < 0.0001)
                {
                    plLine.Points.Remove(plLine.Points.Last());
                }
                
                plLine.Points.Add(pointUpliftEndPart1);
                
                double headTemp2 = this.CalculateHeadPL3OrPL4AtX(location, plLineType, xFinalSlopeBlighMethod);
                headTemp2 = Math.Min(headTemp2, headUpliftMustBeHigherAt30M);
                var initialPointUpliftEnd = new GeometryPoint(xFinalSlopeBlighMethod, 0, headTemp2);
                plLine.Points.Add(initialPointUpliftEnd);

                // Calculation x values are the vertices strictly between the exceedance and the
                // extension end, rounded to 3 decimals without repeats, taken from the 2D profile
                // geometry when present and from the surface line otherwise.
                List<double> xOfPoints = new List<double>();
                IList<GeometryPoint> points = location.SoilProfile2D != null ? location.SoilProfile2D.Geometry.Points : ((GeometryPointString)location.Surfaceline.Geometry).Points;
                foreach (var point in points)
                {
                    if (!double.IsNaN(point.X) && (point.X > xMaximumHead && point.X < xFinalSlopeBlighMethod && !xOfPoints.Contains(Math.Round(point.X, 3))))
                    {
                        xOfPoints.Add(Math.Round(point.X, 3));
                    }
                }

                // add the points to be evaluated.
                xOfPoints.Add(xMaximumHead);
                xOfPoints.Add(xFinalSlopeBlighMethod);
                xOfPoints.Sort();
                points.Sort();

                // for one dimensional geometry we narrow down and make steps smaller then 0.5 m
                for (i = 0; i < xOfPoints.Count - 1; i++)
                {
                    // Gaps above 0.5 m get min(x + 0.5, midpoint) inserted; the list grows inside
                    // the loop, so new gaps are checked too. Example: 10 and 11.2 get 10.5, then
                    // 10.85 (midpoint of 10.5 and 11.2, below 11.0), leaving gaps of 0.5, 0.35 and
                    // 0.35.
                    if (xOfPoints[i + 1] - xOfPoints[i] > 0.5)
                    {
                        xOfPoints.Insert(i + 1, Math.Min(xOfPoints[i] + 0.5, ((xOfPoints[i] + xOfPoints[i + 1]) / 2)));
                    }
                }

                // Each x gets the lower of the PL3 or PL4 head and the uplift limit, so the
                // rebuilt part stays at or under the limit at these x values.
                foreach (double xOfCalculationPoint in xOfPoints)
                {
                    stepX = this.CalculateHeadPL3OrPL4AtX(location, plLineType, xOfCalculationPoint);
                    var upliftHead = this.DetermineMaxHead(xOfCalculationPoint, plLineType, location);

                    stepX = Math.Min(stepX, upliftHead);
                    plLine.Points.Add(new GeometryPoint(xOfCalculationPoint, 0, stepX));
                }

                plLine.Points.Sort();
                plLine.RemoveUnnecessaryPoints();

                // Bligh's rule is valid from latest point until the end of this geometry.
                
                GeometryPoint previousPoint = plLine.Points.Last();

                // check if there is space for the end point
                if (Math.Abs(plLine.Points.Last().X - maxXGeometry) > 0.0001)
                {
                    // End level used when the 1:100 line meets the reference inside the geometry:
                    // the PL2 line when Pl2 is set, the phreatic line otherwise.
                    double pl2AtMaxX;
                    
                    if (this.Pl2 != null)
                    {
                        pl2AtMaxX = this.CalculateHeadPl2AtX(location, maxXGeometry);
                    }
                    else
                    {
                        pl2AtMaxX = this.phreaticLine.GetZAtX(maxXGeometry);
                    }

                    // From the last rebuilt point a 1:100 line heads toward the reference, and
                    // where it meets it decides how the tail ends.
                    GeometryPoint firstPointIntersectOfLineFromLastPointUse = this.DetermineIntersectionBetweenPl2Or1AndFinalSlope100OfPl3(previousPoint, 100, location);
                    // No crossing, or one past the end, extends the 1:100 line to the end x: down
                    // when the PL2 head at the last point is below it, up otherwise. Example: last
                    // point (60, 3.0), end 80, PL2 below gives 3.0 - 20 / 100 = 2.8.
                    if (firstPointIntersectOfLineFromLastPointUse == null || firstPointIntersectOfLineFromLastPointUse.X > maxXGeometry)
                    {
                        var uplift = CalculateHeadPl2AtX(location, previousPoint.X) < previousPoint.Z;
                        if (uplift)
                        {
                            headTemp = previousPoint.Z - ((maxXGeometry - previousPoint.X) / 100);
                        }
                        else
                        {
                            headTemp = previousPoint.Z + ((maxXGeometry - previousPoint.X) / 100);
                        }
                        
                        plLine.Points.Add(new GeometryPoint(maxXGeometry, 0, headTemp));
                    }
                    else
                    {
                        // Otherwise the line goes to the crossing and then to the reference level
                        // at the end x.
                        if (firstPointIntersectOfLineFromLastPointUse != null)
                        {
                            plLine.Points.Add(firstPointIntersectOfLineFromLastPointUse);
                        }

                        plLine.Points.Add(new GeometryPoint(maxXGeometry, 0, pl2AtMaxX));
                    }
                }
            }
            else
            {
                // Same x as used for HeadAtDikeToePolderPlus20M, so these two points carry the
                // line's own heads 20 m inland and at the end.
                xFinalSlopeBlighMethod = Math.Min(minXGeometry + extendedLengthOfFinalSlope, maxXGeometry);
                plLine.Points.Add(new GeometryPoint(xFinalSlopeBlighMethod, 0, this.HeadAtDikeToePolderPlus20M));
                plLine.Points.Add(new GeometryPoint(maxXGeometry, 0, this.HeadAtEndOfGeometry));
            }

            plLine.Points.Sort();
        }

        /// <summary>
        /// PL3 takes the top aquifer for clay dikes on sand and the bottom aquifer otherwise, PL4
        /// takes the in-between aquifer; other line types and a missing layer throw, the latter
        /// naming the profile.
        /// </summary>
        private static SoilLayer1D GetRelevantAquiferLayer(PLLineType type, SoilProfile1D actualSoilProfile, Location location)
        {
            IList<SoilLayer1D> aquiferLayers = actualSoilProfile.GetAquiferLayers();

            SoilLayer1D aquiferLayer = null;

            switch (type)
            {
                case PLLineType.PL3:
                    if (location.DikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                    {
                        aquiferLayer = actualSoilProfile.TopAquiferLayer;
                    }
                    else
                    {
                        aquiferLayer = actualSoilProfile.BottomAquiferLayer;
                    }

                    break;
                case PLLineType.PL4:
                    aquiferLayer = actualSoilProfile.InBetweenAquiferLayer;
                    break;
                default:
                    var msg = string.Format("Invalid PL line type:{0} for creation of PL Line 3 or 4", type);
                    throw new Exception(msg);
            }

            if (aquiferLayer == null)
            {
                string msg = "Soil profile (" + actualSoilProfile.Name + ") contains no relevant aquifer layer.";
                throw new Exception(msg);
            }

            return aquiferLayer;
        }

        /// <summary>
        /// Calculates phreatic line for WTI2014 and Ringtoets WTI 2017.
        /// </summary>
        /// <param name="phreaticLine">phreaticline already created via bishop or tucbc method.</param>
        /// <param name="location">location</param>
        private void CreatePhreaticLineSegmentsInsideDikeForRingtoetsWti2017(GeometryPointString phreaticLine, Location location)
        {
            // pl4Calculated marks that the line has been closed at polder level up to the largest
            // surface x, which makes the dike-top-at-polder block below skip.
            bool pl4Calculated = false;
            // Crossing of the polder level with the inner slope, or null; the search throws when
            // the polder level is above the dike top at polder.
            GeometryPoint intersectionPointWithPolderLevelAndDike = this.DetermineIntersectionBetweenPolderLevelAndDike(location.WaterLevelPolder, location.Surfaceline);

            double shoulderBaseOffset = 0;
            double dikeTopAtPolderOffset = 0;

            var dikeCrestLocation = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            var dikeTopAtPolderLocation = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            var dikeToeAtPolderLocation = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);

            // At this stage the last point is the river-level crossing with the outer slope added
            // by CreatePLLine1.
            var defaultPointFirstPart = phreaticLine.Points.Last();
            double maximumSurfaceLevelX = location.Surfaceline.Geometry.Points.Max(x => x.X);
            // Custom offsets come from the location; default offsets for clay dikes are 1 m at the
            // first inner point and 1.5 m at the dike top at polder, below the river level.
            if(!location.UseDefaultOffsets)
            {
                shoulderBaseOffset = location.PlLineOffsetBelowPointBRingtoetsWti2017;
                dikeTopAtPolderOffset = location.PlLineOffsetBelowDikeTopAtPolder;
            }
            else
            {
                if(location.DikeSoilScenario == DikeSoilScenario.ClayDikeOnClay || location.DikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                {
                    shoulderBaseOffset = 1;
                    dikeTopAtPolderOffset = 1.5f;
                }

                if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay)
                {
                    // A sand dike on clay takes half the drop from the river crossing to the dike
                    // toe at polder: crossing at z 4.0 and toe at 0.0 give 2.0. Its dike-top
                    // offset stays 0, as do both offsets for SandDikeOnSand.
                    shoulderBaseOffset = 0.5f * (defaultPointFirstPart.Z - dikeToeAtPolderLocation.Z);
                }
            }

            double endOfPhreaticLine;

            // The first inner point lies 0.001 m landward of the river crossing for sand dikes on
            // clay and 1 m landward otherwise, never past the dike top at polder. Example:
            // crossing at x 12 and dike top at polder at 20 give 13 for a clay dike.
            if(location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay)
            {
                endOfPhreaticLine = Math.Min(phreaticLine.Points.Last().X + cEpsilon, dikeTopAtPolderLocation.X);
            }
            else
            {
                endOfPhreaticLine = Math.Min(phreaticLine.Points.Last().X + 1, dikeTopAtPolderLocation.X);
            }

            // Note as we have a 1:30 outside, all x values lower then the middle of the dike crest could result in Z values beneith the surfaceline.
            // Therefore we calculate Z with a straight line between two specific points, which can cause phreaticlines above ground surface line. 
            // Therefore a correction is required.
            var waterLevelAlongStraightDikeSide = (location.MinimumLevelPhreaticLineAtDikeTopPolder - location.MinimumLevelPhreaticLineAtDikeTopRiver) / (dikeTopAtPolderLocation.X - dikeCrestLocation.X) * (endOfPhreaticLine - dikeCrestLocation.X) + location.MinimumLevelPhreaticLineAtDikeTopRiver;

            // The first inner level is the higher of river level minus the offset and the straight
            // line between the two minimum phreatic levels, kept 0.01 m under the surface and
            // rounded. Example: minimums 3.0 at crest x 10 and 2.0 at x 20 give 2.7 at x 13; river
            // 5.0, offset 1, surface 6.0 give min(5.99, max(4.0, 2.7)) = 4.0.
            double thicknessNeededToAvoidPLineAboveSurfaceLine = Math.Round(Math.Min(location.Surfaceline.Geometry.GetZAtX(endOfPhreaticLine) - cOffsetPhreaticLineBelowSurface, Math.Max(location.WaterLevelRiver - shoulderBaseOffset, waterLevelAlongStraightDikeSide)), cRoundDecimals);
            // The dike-top-at-polder level is river level minus its offset, but not below
            // MinimumLevelPhreaticLineAtDikeTopPolder.
            double thicknessMinimumLevelPhreaticLineAtDikeTopPolder = Math.Max(Math.Round(location.WaterLevelRiver - dikeTopAtPolderOffset, cRoundDecimals), location.MinimumLevelPhreaticLineAtDikeTopPolder);

            if (SurfaceLine2Extensions.IsDefined(location.Surfaceline, CharacteristicPointType.DikeTopAtRiver))
            {
                // A level below polder level closes the line: through the polder-level crossing
                // with the inner slope and flat to the end, or, with no crossing, one point at
                // polder level.
                if (thicknessNeededToAvoidPLineAboveSurfaceLine < location.WaterLevelPolder)
                {
                    if (intersectionPointWithPolderLevelAndDike != null)
                    {
                        phreaticLine.Points.Add(intersectionPointWithPolderLevelAndDike);
                        phreaticLine.Points.Add(new GeometryPoint(maximumSurfaceLevelX, 0, location.WaterLevelPolder));
                        pl4Calculated = true;
                    }
                    else if(location.DikeSoilScenario != DikeSoilScenario.SandDikeOnSand || !location.UseDefaultOffsets)
                    {
                        // No special rule to be used
                        phreaticLine.Points.Add(new GeometryPoint(endOfPhreaticLine, 0, location.WaterLevelPolder));       // 2 - 4
                    }
                }
                else if(location.DikeSoilScenario != DikeSoilScenario.SandDikeOnSand || !location.UseDefaultOffsets)
                {
                    // SandDikeOnSand with default offsets adds no point here nor at the dike top
                    // below, leaving the inner part to the crest points CreatePLLine1 adds later
                    // and to the polder step.
                    phreaticLine.Points.Add(new GeometryPoint(endOfPhreaticLine, 0, thicknessNeededToAvoidPLineAboveSurfaceLine));       // 2 - 4
                }
            }

            if (SurfaceLine2Extensions.IsDefined(location.Surfaceline, CharacteristicPointType.DikeTopAtPolder) && !pl4Calculated)
            {
                if (thicknessMinimumLevelPhreaticLineAtDikeTopPolder < location.WaterLevelPolder)
                {
                    if (intersectionPointWithPolderLevelAndDike != null)
                    {
                        phreaticLine.Points.Add(intersectionPointWithPolderLevelAndDike);
                        phreaticLine.Points.Add(new GeometryPoint(maximumSurfaceLevelX, 0, location.WaterLevelPolder));
                    }
                    else
                    {
                        phreaticLine.Points.Add(new GeometryPoint(dikeTopAtPolderLocation.X, 0, location.WaterLevelPolder));
                    }
                }
                else if(location.DikeSoilScenario != DikeSoilScenario.SandDikeOnSand || !location.UseDefaultOffsets)
                {
                    // SandDikeOnClay with default offsets also skips this point, since
                    // CreatePLLine1 later adds its own point at the dike top at polder.
                    if (location.DikeSoilScenario != DikeSoilScenario.SandDikeOnClay || !location.UseDefaultOffsets)
                    {
                        phreaticLine.Points.Add(new GeometryPoint(dikeTopAtPolderLocation.X, 0, thicknessMinimumLevelPhreaticLineAtDikeTopPolder));       // 2 - 4
                    }
                }
            }
        }

        /// <summary>
        /// Calculates phreatic line for WTI2017/Ringtoets WTI Tool base version. The input is an already calculated phreatic line, where output is a corrected version of that.
        /// </summary>
        /// <param name="phreaticLine">Phreatic line already created with either Bishop or TUCBC. </param>
        /// <param name="location">location</param>
        private void CreatePhreaticLineSegmentsInShoulderAndPolderForRingtoetsWti2017(GeometryPointString phreaticLine, Location location)
        {
            bool pl4Calculated = false;

            GeometryPoint intersectionPointWithPolderLevelAndDike = this.DetermineIntersectionBetweenPolderLevelAndDike(location.WaterLevelPolder, location.Surfaceline);
            
            GeometryPoint shoulderBaseInsideLocation = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseInside);
            GeometryPoint dikeToeAtPolderLocation = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            GeometryPoint ditchDikeSideLocation = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);

            // Only the ditch's dike-side point decides here whether a ditch exists.
            bool isDitchPresent = ditchDikeSideLocation != null && !double.IsNaN(ditchDikeSideLocation.X);

            double maximumSurfaceLevelX = location.Surfaceline.Geometry.Points.Max(x => x.X);
            // Holds NaN coordinates when there is no ditch or no crossing, which the later checks
            // test for.
            GeometryPoint intersectionPointWithPolderLevelAndDitch = DetermineIntersectionBetweenPolderLevelAndDitch(location, isDitchPresent);

            // A last point already at the largest surface x means the inside-dike step closed the
            // line at polder level; every block below then adds nothing.
            if (Math.Abs(phreaticLine.Points.Last().X - maximumSurfaceLevelX) < 0.00001)
            {
                pl4Calculated = true;
            }

            if (!pl4Calculated)
            {
                // adding intersection points point B
                if ((location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay || location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand) && location.DrainageConstructionPresent)
                {
                    // Sand dikes with a drainage construction run the line through its middle
                    // point, which must lie between dike top and toe at polder and not above the
                    // surface; a ditch crossing then closes the line at polder level.
                    this.ThrowWhenDrainageConstructionNotInsideDike(location, location.Surfaceline);
                    
                    phreaticLine.Points.Add(new GeometryPoint(location.XCoordMiddleDrainageConstruction, 0, location.ZCoordMiddleDrainageConstruction));
                    if (isDitchPresent && !double.IsNaN(intersectionPointWithPolderLevelAndDitch.X))
                    {
                        phreaticLine.Points.Add(intersectionPointWithPolderLevelAndDitch);
                        phreaticLine.Points.Add(new GeometryPoint(maximumSurfaceLevelX, 0, location.WaterLevelPolder));
                        pl4Calculated = true;
                    }
                }
                else
                {
                    // With custom offsets, a defined inside shoulder base gets a point at least
                    // 0.01 m under it and never higher than the current last point.
                    if (SurfaceLine2Extensions.IsDefined(location.Surfaceline, CharacteristicPointType.ShoulderBaseInside) && !location.UseDefaultOffsets)
                    {
                        double subtractFromShoulderBaseY = Math.Max(cOffsetPhreaticLineBelowSurface, location.PlLineOffsetBelowShoulderBaseInside);
                        double zCoordinateLine = shoulderBaseInsideLocation.Z - subtractFromShoulderBaseY;
                        
                        zCoordinateLine = Math.Min(phreaticLine.Points.Last().Z, zCoordinateLine);
                        
                        // A shoulder point below polder level ends the line at polder level. This
                        // adds the dike intersection when there is one.
                        if (zCoordinateLine < location.WaterLevelPolder)
                        {
                            if (intersectionPointWithPolderLevelAndDike != null)
                            {
                                phreaticLine.Points.Add(intersectionPointWithPolderLevelAndDike);
                            }
                            phreaticLine.Points.Add(new GeometryPoint(maximumSurfaceLevelX, 0, location.WaterLevelPolder));
                            pl4Calculated = true;
                        }
                        else
                        {
                            phreaticLine.Points.Add(new GeometryPoint(shoulderBaseInsideLocation.X, 0, zCoordinateLine));
                        }
                    }

                    // by default 0.25 of dikeToe point at polder, however, if scenariotype == clayDikeOnSand && UseDefaultOffsets,
                    // or the earlier condition is valid this section is skipped.
                    bool sandDikeOnClayOrOnSandWithDefaultOffsets = (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnClay || location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand) && location.UseDefaultOffsets;
                    // A negative custom toe offset gives a toe level above the surface at the toe,
                    // so the line is instead cut where that level meets the inner slope.
                    bool customOffsetUsedAndBelowDitch = !location.UseDefaultOffsets && location.PlLineOffsetBelowDikeToeAtPolder < 0;

                    if (sandDikeOnClayOrOnSandWithDefaultOffsets || customOffsetUsedAndBelowDitch)
                    {
                        if (!pl4Calculated)
                        {
                            // The first point holds the river level at the outer end; default
                            // offsets put the toe level a quarter of the way from the toe up to
                            // it: toe 1.0 and river 5.0 give 1.0 + 0.25 × 4.0 = 2.0.
                            double temporalDikeCreastHeight = phreaticLine.Points.First().Z;
                            double zOfDikeToeAtPolder;

                            if (location.UseDefaultOffsets)
                            {
                                zOfDikeToeAtPolder = dikeToeAtPolderLocation.Z + .25 * (temporalDikeCreastHeight - dikeToeAtPolderLocation.Z);
                            }
                            else
                            {
                                zOfDikeToeAtPolder = dikeToeAtPolderLocation.Z - location.PlLineOffsetBelowDikeToeAtPolder;
                            }
                            
                            // This search also throws when the level is above the dike top at
                            // polder.
                            var temporalCutPoint = this.DetermineIntersectionBetweenPolderLevelAndDike(zOfDikeToeAtPolder, location.Surfaceline);

                            if (zOfDikeToeAtPolder < location.WaterLevelPolder)
                            {
                                phreaticLine.Points.Add(intersectionPointWithPolderLevelAndDike);
                                phreaticLine.Points.Add(new GeometryPoint(maximumSurfaceLevelX, 0, location.WaterLevelPolder));
                                pl4Calculated = true;
                            }
                            else if (temporalCutPoint != null)
                            {
                                // The point is placed cOffsetPhreaticLineBelowSurface below the intersection with the surface line.
                                phreaticLine.Points.Add(new GeometryPoint(temporalCutPoint.X, 0, temporalCutPoint.Z - cOffsetPhreaticLineBelowSurface));
                            }
                        }
                    }
                }
            }

            // A dike toe below polder level closes the line at polder level without a toe point.
            if (dikeToeAtPolderLocation.Z < location.WaterLevelPolder && !pl4Calculated)
            {
                phreaticLine.Points.Add(intersectionPointWithPolderLevelAndDike);
                phreaticLine.Points.Add(new GeometryPoint(maximumSurfaceLevelX, 0, location.WaterLevelPolder));
                pl4Calculated = true;
            }

            if (!double.IsNaN(dikeToeAtPolderLocation.X) && !pl4Calculated)
            {
                // Default offsets start at 0; custom ones are at least 0.01 m.
                double intermediateOffsetPolder1 = 0;
                if (!location.UseDefaultOffsets)
                {
                    intermediateOffsetPolder1 = Math.Max(cOffsetPhreaticLineBelowSurface, location.PlLineOffsetBelowDikeToeAtPolder);
                }

                double intermediateOffsetPolder2 = dikeToeAtPolderLocation.Z - intermediateOffsetPolder1;
                // With a ditch crossing, which lies at polder level, the toe point is the toe
                // lowered by the offset but not below that crossing; with default offsets that is
                // the toe level itself. Without one the offset is at least 0.01 m and the point
                // not below polder level: toe 1.0, polder 0.5 gives 0.99.
                if (isDitchPresent && !double.IsNaN(intersectionPointWithPolderLevelAndDitch.X))
                {
                    intermediateOffsetPolder2 = Math.Max(intersectionPointWithPolderLevelAndDitch.Z, intermediateOffsetPolder2);
                }
                else
                {
                    intermediateOffsetPolder1 = Math.Max(cOffsetPhreaticLineBelowSurface, intermediateOffsetPolder1);
                    intermediateOffsetPolder2 = Math.Max(location.WaterLevelPolder, dikeToeAtPolderLocation.Z - intermediateOffsetPolder1);
                }

                phreaticLine.Points.Add(new GeometryPoint(dikeToeAtPolderLocation.X, 0, intermediateOffsetPolder2));
            }

            // A ditch crossing ends the polder part at polder level; without one, a line still
            // above polder level follows the surface down until it reaches polder level.
            if (isDitchPresent && !double.IsNaN(intersectionPointWithPolderLevelAndDitch.X) && !pl4Calculated)
            {
                phreaticLine.Points.Add(intersectionPointWithPolderLevelAndDitch);
            }
            else if (!pl4Calculated && phreaticLine.Points[phreaticLine.Points.Count - 1].Z > location.WaterLevelPolder)
            {
                this.AddPhreaticLineAlongSurfaceLevel(phreaticLine, location);
            }

            // Whatever the last point, the line is extended flat to the largest surface x so it
            // covers the whole profile.
            if (Math.Abs(phreaticLine.Points.Last().X - maximumSurfaceLevelX) > 0.0001 && !pl4Calculated)
            {
                var modifiedMaximumSurfaceLevelPoint = new GeometryPoint(maximumSurfaceLevelX, 0, phreaticLine.Points.Last().Z);
                phreaticLine.Points.Add(modifiedMaximumSurfaceLevelPoint);
            }
        }

        /// <summary>
        /// Looks for the polder level on the ditch slope between the ditch's dike side and the
        /// ditch bottom at polder side, returning the first crossing in that part or a point with
        /// NaN coordinates.
        /// </summary>
        private static GeometryPoint DetermineIntersectionBetweenPolderLevelAndDitch(Location location, bool isDitchPresent)
        {
            GeometryPoint pointLocationL16 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);
            GeometryPoint pointLocationL18 = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchPolderSide);

            double minimumSurfaceLevelX = ((GeometryPointString)location.Surfaceline.Geometry).Points.Min(x => x.X);
            double maximumSurfaceLevelX = ((GeometryPointString)location.Surfaceline.Geometry).Points.Max(x => x.X);
            var intersectPointWithDitchSlope = new GeometryPoint(double.NaN, double.NaN, double.NaN);
            if (isDitchPresent)
            {
                var waterLine = new Line();
                var waterLinePntOutside = new GeometryPoint(minimumSurfaceLevelX, 0, location.WaterLevelPolder);
                var waterLinePntInside = new GeometryPoint(maximumSurfaceLevelX, 0, location.WaterLevelPolder);
                waterLine.SetBeginAndEndPoints(waterLinePntOutside, waterLinePntInside);

                GeometryPointString ditchGeometry = ((GeometryPointString)location.Surfaceline.Geometry).GetPart(pointLocationL16.X, pointLocationL18.X);
                for (int i = 0; i < ditchGeometry.Count - 1; i++)
                {
                    Line ditchSlopeAtPolder = new Line(ditchGeometry[i], ditchGeometry[i + 1]);
                    intersectPointWithDitchSlope = LineHelper.GetIntersectPoint(ditchSlopeAtPolder, waterLine, PointType.Cross);
                    if (!double.IsNaN(intersectPointWithDitchSlope.X))
                    {
                        break;
                    }
                }
            }

            return intersectPointWithDitchSlope;
        }

        private void AddPhreaticLineAlongSurfaceLevel(GeometryPointString phreaticLine, Location location)
        {
            // Surface points from the dike toe at polder to the end are copied one by one below
            // the surface.
            var partsInsideDikeBehindShoulder = ((GeometryPointString)location.Surfaceline.Geometry).GetPart(location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X, ((GeometryPointString)location.Surfaceline.Geometry).GetMaxX());
            bool beneathSurface = false;
            double extraOffset;
            if (location.UseDefaultOffsets)
            {
                extraOffset = 0;
            }
            else
            {
                extraOffset = location.PlLineOffsetBelowDikeToeAtPolder;
            }

            // The offset is at least 0.01 m, so a smaller custom offset is raised to it.
            extraOffset = Math.Max(cOffsetPhreaticLineBelowSurface, extraOffset);

            for (int i = 0; i < partsInsideDikeBehindShoulder.Count; i++)
            {
                // Each point lies the offset below the surface but never below polder level.
                double zLine5 = Math.Max(location.WaterLevelPolder, partsInsideDikeBehindShoulder.Points[i].Z - extraOffset);
                double xLine5 = partsInsideDikeBehindShoulder.Points[i].X;

                // The first surface point whose lowered level falls under polder level ends the
                // walk; its x moves to where the line from the last phreatic point to the lowered
                // point crosses polder level, if found. Example: last point (40, 1.0), lowered
                // point (50, 0.19), polder 0.5 give x ≈ 46.17 at level 0.5.
                if (location.WaterLevelPolder > (partsInsideDikeBehindShoulder[i].Z - extraOffset))
                {
                    var horizontalWaterLevelOverCompleteSurfaceLine = new Line
                    {
                        BeginPoint = new GeometryPoint(((GeometryPointString)location.Surfaceline.Geometry).GetMinX(), 0, location.WaterLevelPolder),
                        EndPoint = new GeometryPoint(((GeometryPointString)location.Surfaceline.Geometry).GetMaxX(), 0, location.WaterLevelPolder)
                    };

                    var trajectoryLine = new Line
                    {
                        BeginPoint = phreaticLine.Points[phreaticLine.Points.Count - 1],
                        EndPoint = new GeometryPoint(partsInsideDikeBehindShoulder.Points[i].X, 0, partsInsideDikeBehindShoulder.Points[i].Z - extraOffset)
                    };

                    GeometryPoint intersectPoint = LineHelper.GetIntersectPoint(horizontalWaterLevelOverCompleteSurfaceLine, trajectoryLine, PointType.Cross);
                    if (!double.IsNaN(intersectPoint.X))
                    {
                        xLine5 = intersectPoint.X;
                    }

                    beneathSurface = true;
                }

                var tmpPt = new GeometryPoint(xLine5, 0, zLine5);
                phreaticLine.Points.Add(tmpPt);
                if (beneathSurface)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Determines intersection point with horizontal polder level and dike.
        /// </summary>
        /// <param name="polderLevel">Level.</param>
        /// <param name="surfaceline">Surfaceline.</param>
        /// <returns>Point with intersection between polder level and dike</returns>
        private GeometryPoint DetermineIntersectionBetweenPolderLevelAndDike(double polderLevel, SurfaceLine2 surfaceline)
        {
            var polderWaterLevelLine = new Line();
            var pointsPart = new GeometryPointString();

            // Points with a NaN x are left out so the polder line spans only real x values.
            pointsPart.Points.AddRange(surfaceline.Geometry.Points.Where(p => !double.IsNaN(p.X)));

            double xMinSurfaceline = pointsPart.Points.OrderBy(p => p.X).First().X;
            double xMaxSurfaceline = pointsPart.Points.OrderBy(p => p.X).Last().X;
            polderWaterLevelLine.SetBeginAndEndPoints(new GeometryPoint(xMinSurfaceline, 0, polderLevel), new GeometryPoint(xMaxSurfaceline, 0, polderLevel));

            // Throws when the level is above the dike top at polder, also when a level other than
            // the polder level is passed in.
            this.ThrowWhenWaterLevelPolderAboveDikeTopAtPolder(polderLevel, surfaceline);

            // Only the inner slope from the dike top at river to the dike toe at polder is
            // searched; the first crossing in point order is returned, null otherwise.
            GeometryPointString inInsideSlopeDiket = ((GeometryPointString)surfaceline.Geometry).GetPart(surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).X, surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X);

            for (int i = 0; i < inInsideSlopeDiket.Points.Count - 1; i++)
            {
                Line polderSlope = new Line(inInsideSlopeDiket[i], inInsideSlopeDiket[i + 1]);

                GeometryPoint intersectPoint = LineHelper.GetIntersectPoint(polderSlope, polderWaterLevelLine, PointType.Cross);
                if (!double.IsNaN(intersectPoint.X))
                {
                    return new GeometryPoint(intersectPoint.X, 0, intersectPoint.Z);
                }
            }

            return null;
        }

        /// <summary>
        /// Remove points beneath surface line.
        /// </summary>
        /// <param name="phreaticLine">phreaticLine</param>
        /// <param name="location">location</param>
        private void ValidatePhreaticLineBelowDike(GeometryPointString phreaticLine, Location location)
        {
            // Only surface landward of the phreatic line's second point is checked, so the
            // outer-slope crossing that starts the line is not seen as a cut; phreaticLine needs
            // at least two points.
            GeometryPointString surfaceLine = ((GeometryPointString)location.Surfaceline.Geometry).GetPart(phreaticLine[1].X + 0.0001, ((GeometryPointString)location.Surfaceline.Geometry).GetMaxX());
            bool ready = false;
            // The iteration cap is the larger of 100 and phreatic points times surface points;
            // passing it throws.
            int maxIterations = Math.Max(100, phreaticLine.Points.Count * ((GeometryPointString)location.Surfaceline.Geometry).Count);
            int iterationCounter = 0;
            while (!ready)
            {
                iterationCounter++;
                bool cutPointFound = false;
                // Each pass handles the first phreatic segment that cuts the surface and then
                // restarts, because inserted points change the segments.
                for (int i = 0; i < phreaticLine.Points.Count - 1; i++)
                {
                    var si = new Line(phreaticLine.Points[i], phreaticLine.Points[i + 1]);
                    for (int j = 0; j < surfaceLine.Count - 1; j++)
                    {
                        Line sj = new Line(surfaceLine.Points[j], surfaceLine.Points[j + 1]);
                        GeometryPoint intersectPoint = LineHelper.GetIntersectPoint(si, sj, PointType.Cross);
                        if (!double.IsNaN(intersectPoint.X))
                        {
                            // Crossings at or below polder level plus 0.01 m are left as they are.
                            if (intersectPoint.Z <= location.WaterLevelPolder + cOffsetPhreaticLineBelowSurface)
                            {
                                continue;
                            }

                            // construct a point so that we are slightly above the intersectionpoint of the surface line and plline 
                            var cutPoint = new GeometryPoint(intersectPoint.X, 0, intersectPoint.Z - cOffsetPhreaticLineBelowSurface);

                            // A cut at or before the segment start cannot be inserted in x order,
                            // so the search goes on with the next phreatic segment.
                            if (cutPoint.X <= si.BeginPoint.X)
                            {
                                break;
                            }

                            phreaticLine.Points.Insert(i + 1, cutPoint);

                            // When the crossing falls on a surface vertex, the point after the cut
                            // becomes that vertex lowered 0.01 m; otherwise the surface segment
                            // end, lowered the same way, is inserted, or replaces the next point
                            // at the same x, when it is not past that next point, so the line
                            // follows the surface down.
                            if (Equal(sj.EndPoint.X, intersectPoint.X))
                            {
                                phreaticLine.Points[i + 2] = new GeometryPoint(sj.EndPoint.X, 0, sj.EndPoint.Z - cOffsetPhreaticLineBelowSurface);
                            }

                            if (Equal(sj.BeginPoint.X, intersectPoint.X))
                            {
                                phreaticLine.Points[i + 2] = new GeometryPoint(sj.BeginPoint.X, 0, sj.BeginPoint.Z - cOffsetPhreaticLineBelowSurface);
                            }
                            else
                            {
                                var pnt2 = new GeometryPoint(sj.EndPoint.X, 0, sj.EndPoint.Z - cOffsetPhreaticLineBelowSurface);

                                if (pnt2.X <= phreaticLine.Points[i + 2].X)
                                {
                                    if (Equal(pnt2.X, phreaticLine.Points[i + 2].X))
                                    {
                                        phreaticLine.Points[i + 2] = pnt2;
                                    }
                                    else
                                    {
                                        phreaticLine.Points.Insert(i + 2, pnt2);
                                    }
                                }
                            }

                            cutPointFound = true;
                            break;
                        }
                    }
                }

                if (!cutPointFound)
                {
                    ready = true;
                }

                if (iterationCounter > maxIterations)
                {
                    string msg = "PLLinesCreator.ValidatePhreaticLineBelowDike() cannot succeed";
                    throw new Exception(msg);
                }
            }
        }

        /// <summary>
        /// Every point below polder level is raised to polder level by changing its Z on the point
        /// object.
        /// </summary>
        private void ValidatePhreaticAboveWaterLevelPolder(GeometryPointString phreaticLine, Location location)
        {
            foreach (var point in phreaticLine.Points)
            {
                if (point.Z < location.WaterLevelPolder)
                {
                    point.Z = location.WaterLevelPolder;
                }
            }
        }

        /// <summary>
        /// Compares with the dike top at river only; the message prints both levels with two
        /// decimals.
        /// </summary>
        private void ThrowWhenWaterLevelAboveDike(double waterLevelRiver, SurfaceLine2 surfaceLine)
        {
            if (waterLevelRiver > surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z)
            {
                string msg = string.Format(
                    "Phreatic water level should have an intersection with the dike at least once (phreatic line higher ({0:F2} m) than surface line ({1:F2}))",
                    waterLevelRiver,
                    surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z);
                throw new System.Exception(msg);
            }
        }

        private void ThrowWhenWaterLevelPolderAboveDikeTopAtPolder(double polderLevel, SurfaceLine2 surfaceLine)
        {
            if (polderLevel > surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).Z)
            {
                string msg = string.Format("Waterlevel ({0:0.00}) in polder higher than dike top at polder ({1:0.00}) in surface line {2}", polderLevel, surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).Z, surfaceLine.Name);
                throw new System.Exception(msg);
            }
        }

        /// <summary>
        /// The drainage middle x must lie between the dike top at polder and the dike toe at
        /// polder, both included, and its z must not be above the surface at that x.
        /// </summary>
        private void ThrowWhenDrainageConstructionNotInsideDike(Location location, SurfaceLine2 surfaceLine)
        {
            double dikeArrangementX = location.XCoordMiddleDrainageConstruction;
            double dikeArrangementZ = location.ZCoordMiddleDrainageConstruction;
            double surfaceLevelZAtDA = surfaceLine.Geometry.GetZAtX(dikeArrangementX);

            double dikeToeAtPolderXAtDetails = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;
            double dikeTopAtPolderXAtDetails = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X;

            if (dikeArrangementX > dikeToeAtPolderXAtDetails || dikeArrangementX < dikeTopAtPolderXAtDetails)
            {
                string msg = string.Format(
                    "The middle of the drainage construction ({0:0.00}) must be situated between the dike top ({1:0.00}) and the dike toe at polder side ({2:0.00}) in surface line {3}",
                    dikeArrangementX, 
                    dikeTopAtPolderXAtDetails,
                    dikeToeAtPolderXAtDetails,
                    surfaceLine.Name);
                throw new System.Exception(msg);
            }

            if (dikeArrangementZ > surfaceLevelZAtDA)
            {
                string msg = string.Format("The drainage construction ({0:0.00}) must be situated below surface line {1}", dikeArrangementZ, surfaceLine.Name);
                throw new System.Exception(msg);
            }
        }

        #endregion
    }
}
