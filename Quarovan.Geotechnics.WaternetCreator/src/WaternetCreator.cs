/*
 * Builds a waternet for a dike location. It produces a phreatic line from PL1, a waternet line
 * that follows the surface line, and waternet lines with head lines for PL2, PL3 and PL4; the head
 * lines for PL1 to PL4 come from a PlLinesCreator. UpdateWaternet is the entry point. It stores
 * the location, the chosen 1D and 2D profiles and the aquifer layers in fields, and the private
 * Assign methods then read those fields, so they depend on UpdateWaternet having set them first.
 * Aquifer boundaries come from the 2D profile's geometry surfaces when there is one, and otherwise
 * are horizontal lines spanning the surface line's x-range. Every change to the waternet is
 * bracketed by DataEventPublisher before-change and after-change notifications, and the file also
 * has helpers that chain boundary curves end to head.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics.WaternetCreator.Properties;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;
using Quarovan.Standard.Validation;

namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// Keeps per-call working state in fields, so one instance handles one UpdateWaternet call at a
    /// time and the getters report on the most recent call that filled them.
    /// </summary>
    public class WaternetCreator : IWaternetCreator
    {
        /// <summary>
        /// Created once and reused for every call; UpdateWaternet sets its Inwards flag before any
        /// PL line is requested, and the uplift dictionaries are read from it afterwards.
        /// </summary>
        private readonly PlLinesCreator plLinesCreator = new PlLinesCreator();
        /// <summary>
        /// Soil of the bottom aquifer layer; GetZLevelAquifer1DProfile finds that aquifer's levels
        /// by matching layers in profile1D against this soil.
        /// </summary>
        private Soil bottomAquifer;

        /// <summary>
        /// Set by DetermineAquifers from the 1D profile; when it is null, UpdateWaternet creates
        /// only PL1 and the surface-line waternet line.
        /// </summary>
        private SoilLayer1D bottomAquiferLayer;
        /// <summary>
        /// Top layer of the in-between aquifer cluster; PL4 and the extra penetration zones of PL2
        /// need both this and the bottom layer of the cluster.
        /// </summary>
        private SoilLayer1D inBetweenAquiferLayerTop;

        private SoilLayer1D inBetweenAquiferLayerBottom;

        private GeometryPointString contourOfInBetweenCluster;

        private double geometryXStart;
        /// <summary>
        /// Soil of the top in-between layer, used to look up that layer's levels in a 1D profile.
        /// </summary>
        private Soil inBetweenAquifer;
        private Location location;
        /// <summary>
        /// profile1D is always filled during UpdateWaternet (taken at the middle of the aquifer
        /// when a 2D profile exists), while a non-null profile2D switches the geometry helpers to
        /// their 2D branches.
        /// </summary>
        private SoilProfile1D profile1D;

        private SoilProfile2D profile2D;
        /// <summary>
        /// Filled only when location.AdjustPl3And4ForUplift is set and aquitards are present; the
        /// PL4 dictionary is skipped for ClayDikeOnSand. Both are null until a call fills them.
        /// </summary>
        private Dictionary<double, double> upliftOutputValuesPl3;
        private Dictionary<double, double> upliftOutputValuesPl4;

        private Waternet waternet;
        /// <summary>
        /// Rebuilds the given waternet from scratch for the location. It clears the old content,
        /// creates PL1 and the surface-line waternet line, and then, depending on the dike soil
        /// scenario, the aquifers, the aquitards and the available heads, adds PL3, PL2 and PL4.
        /// Head lines that no waternet line refers to are dropped at the end.
        /// </summary>
        public void UpdateWaternet(Waternet waternet, Location location)
        {
            // Returns before anything is touched, so the waternet keeps its old content and no
            // change events are raised.
            if (!HasWaterLevel(location))
            {
                LogManager.Add(new LogMessage(LogMessageType.Error, this, "Cannot update waternet if no water level is available."));
                return;
            }

            this.waternet = waternet;

            // A new waternet may have no phreatic line yet; AssignPl1AsPhreaticLine creates one in
            // that case.
            if (waternet.PhreaticLine != null)
            {
                DataEventPublisher.BeforeChange(waternet.PhreaticLine.Points);
                waternet.PhreaticLine.Points.Clear();
            }

            // Before-change events are raised while the lists still hold their old content, so
            // listeners see the state before the clear.
            DataEventPublisher.BeforeChange(this.waternet.WaternetLineList);
            DataEventPublisher.BeforeChange(this.waternet.HeadLineList);

            this.waternet = waternet;

            this.waternet.IsGenerated = true;
            this.waternet.WaternetLineList.Clear();
            this.waternet.HeadLineList.Clear();

            // The creator needs the direction before any PL line is built from it.
            plLinesCreator.Inwards = location.Inwards;

            // Also sorts the surface line's points in place; PL1, the aquifer lines and the
            // intersection search below all read that sorted geometry.
            AssignLocationParameters(location);

            // soil profile for which the PLLines need to be made:
            profile1D = null;
            // Both profiles are reset so that a profile from an earlier call cannot leak into this
            // one.
            profile2D = null;
            if (location.SoilProfile2D != null)
            {
                profile2D = location.SoilProfile2D;

                // create 1D profile at middle of representative profile
                GeometryPoint aquiferStartPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.AquiferBegin);
                GeometryPoint aquiferEndPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.AquiferEnd);

                double middleXOfRepresentativeProfile;
                if ((aquiferStartPoint != null) && (aquiferEndPoint != null))
                {
                    // Example: AquiferBegin at x = 10 and AquiferEnd at x = 30 give a 1D profile
                    // taken at x = 20.
                    middleXOfRepresentativeProfile = (aquiferStartPoint.X + aquiferEndPoint.X)/2;
                }
                else
                {
                    // Without both aquifer characteristic points, the profile is taken at the
                    // leftmost x of the surface line.
                    middleXOfRepresentativeProfile = location.Surfaceline.Geometry.GetMinX();
                }

                // Even with a 2D profile, the aquifer layers are detected in this single 1D slice.
                profile1D = location.SoilProfile2D.GetSoilProfile1D(middleXOfRepresentativeProfile);
            }
            else
            {
                profile1D = location.SoilProfile1D;
            }

            // pl1 is based on the surface line and the assessment level
            AssignPl1AsPhreaticLine();

            // For a sand dike on sand, only PL1 and the surface-line waternet line are created,
            // and an error is logged.
            if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand)
            {
                LogManager.Add(new LogMessage(LogMessageType.Error, location, LocalizationManager.GetTranslatedText(typeof(WaternetCreator), nameof(Resources.SandDikeOnSandWarning))));
            }
            else
            {
                // get the parameters of the aquifers and aquitards:
                DetermineAquifers(profile1D);
                // With no bottom aquifer there is nothing to attach PL2, PL3 or PL4 to.
                if (bottomAquiferLayer != null)
                {
                    // determine aquitards:
                    List<Soil> aquitards = DetermineAquitards();

                    // PL3 needs both a head value and at least one aquitard; a NaN head means PL3
                    // is not wanted.
                    if (!double.IsNaN(location.HeadInPLLine3))
                    {
                        if (aquitards.Any())
                        {
                            AssignPl3();
                        }
                    }

                    // if aquitards are present: create PL2
                    if (aquitards.Any())
                    {
                        if (aquitards.Any())
                        {
                            AssignPl2();
                        }

                        // PL4 needs both ends of the in-between aquifer cluster and a head, and is
                        // never created for ClayDikeOnSand.
                        if (inBetweenAquiferLayerTop != null && inBetweenAquiferLayerBottom != null && !double.IsNaN(location.HeadInPLLine4))
                        {
                            if (location.DikeSoilScenario != DikeSoilScenario.ClayDikeOnSand)
                            {
                                AssignPl4();
                            }
                        }

                        // create PL3 based on the inwards specific discharge
                        if (location.AdjustPl3And4ForUplift)
                        {
                            // Read after the PL lines are created, because the creator produces
                            // these values while building them.
                            upliftOutputValuesPl3 = plLinesCreator.GetUpliftOutputValuesPl3();
                            if (location.DikeSoilScenario != DikeSoilScenario.ClayDikeOnSand)
                            {
                                upliftOutputValuesPl4 = plLinesCreator.GetUpliftOutputValuesPl4();
                            }
                        }
                    }
                }
            }

            // Iterates over a snapshot array because the loop removes items from HeadLineList. A
            // head line survives only if at least one waternet line has it as its HeadLine.
            var headLines = waternet.HeadLineList.ToArray();
            foreach (var headLine in headLines)
            {
                if (waternet.WaternetLineList.All(p => p.HeadLine != headLine))
                {
                    waternet.HeadLineList.Remove(headLine);
                }
            }

            // PhreaticLine is not null here, because AssignPl1AsPhreaticLine creates it when it is
            // missing.
            DataEventPublisher.AfterChange(this.waternet, "PhreaticLine");
            DataEventPublisher.DataListModified(waternet.PhreaticLine.Points);
            DataEventPublisher.DataListModified(this.waternet.WaternetLineList);
            DataEventPublisher.DataListModified(this.waternet.HeadLineList);
        }
        /// <summary>
        /// Chains boundary curves into one path starting at firstCurve. At each step it first takes
        /// a curve whose head equals the current end. Failing that, it takes a curve with the same
        /// end point but a different head and adds it reversed. Example: curves a P→Q, b Q→R and c
        /// P→R give a, b, then a new curve R→P. The caller's list is emptied as curves are
        /// consumed.
        /// </summary>
        public List<GeometryCurve> OrderCurves(
           GeometryCurve firstCurve, List<GeometryCurve> boundaryCurves)
        {
            var orderedBoundaries = new List<GeometryCurve>();
            orderedBoundaries.Add(firstCurve);
            boundaryCurves.Remove(firstCurve);
            var currentCurve = firstCurve;

            do
            {
                var nextCurve = GetNextCurve(currentCurve, boundaryCurves);
                if (nextCurve != null)
                {
                    orderedBoundaries.Add(nextCurve);
                    currentCurve = nextCurve;
                }
                else
                {
                    nextCurve = GetNextCurveReversed(currentCurve, boundaryCurves);
                    orderedBoundaries.Add(nextCurve);
                    currentCurve = nextCurve;
                }
            } while (boundaryCurves.Count > 0);

            return orderedBoundaries;
        }

        /// <summary>
        /// Returns the first curve whose head equals the given curve's end and removes it from the
        /// list. Returning right after Remove means the foreach is never advanced on the modified
        /// list. Points are compared with GeometryPoint's == operator.
        /// </summary>
        public GeometryCurve GetNextCurve(GeometryCurve curve, List<GeometryCurve> boundaryCurves)
        {
            foreach (GeometryCurve boundaryCurve in boundaryCurves)
            {
                if (curve.EndPoint == boundaryCurve.HeadPoint)
                {
                    boundaryCurves.Remove(boundaryCurve);
                    return boundaryCurve;
                }
            }
            return null;
        }

        public Dictionary<double, double> GetUpliftOutputValuesPl4()
        {
            return upliftOutputValuesPl4;
        }

        public Dictionary<double, double> GetUpliftOutputValuesPl3()
        {
            return upliftOutputValuesPl3;
        }

        /// <summary>
        /// Only validation results of type Error block generation; warnings and other message types
        /// are ignored.
        /// </summary>
        public bool CanGenerateWaternet(Location location)
        {
            var validationErrors = location.Validate().Where(v => v.MessageType == ValidationResultType.Error).ToArray();
            return validationErrors.Length == 0;
        }

        /// <summary>
        /// Empties the waternet when it cannot be generated: the phreatic line loses its points and
        /// the waternet and head lines are removed, with the same change events as UpdateWaternet.
        /// An already empty waternet is left alone, so no events are raised for it.
        /// </summary>
        public void ClearWaternet(Waternet waternet)
        {
            bool hasPhreaticPoints = waternet.PhreaticLine != null && waternet.PhreaticLine.Points.Count > 0;
            if (!hasPhreaticPoints && waternet.WaternetLineList.Count == 0 && waternet.HeadLineList.Count == 0)
            {
                return;
            }

            if (waternet.PhreaticLine != null)
            {
                DataEventPublisher.BeforeChange(waternet.PhreaticLine.Points);
                waternet.PhreaticLine.Points.Clear();
            }
            DataEventPublisher.BeforeChange(waternet.WaternetLineList);
            DataEventPublisher.BeforeChange(waternet.HeadLineList);

            waternet.WaternetLineList.Clear();
            waternet.HeadLineList.Clear();

            // The after-change event for the waternet is raised even when there is no phreatic
            // line, whereas the points notification needs one.
            DataEventPublisher.AfterChange(waternet, "PhreaticLine");
            if (waternet.PhreaticLine != null)
            {
                DataEventPublisher.DataListModified(waternet.PhreaticLine.Points);
            }
            DataEventPublisher.DataListModified(waternet.WaternetLineList);
            DataEventPublisher.DataListModified(waternet.HeadLineList);
        }

        /// <summary>
        /// Moves a straight curve sideways by distance along the normal (-dz, dx) / length.
        /// Example: (0,0)→(10,0) with distance 2 gives length 10, x shift 0 and z shift 2, so the
        /// result is (0,2)→(10,2). A positive distance therefore shifts a left-to-right curve
        /// upwards.
        /// </summary>
        internal GeometryCurve CreateParallelCurve(GeometryCurve curve, double distance)
        {
            var dx = 0.0;
            var dz = 0.0;
            var dux = 0.0;
            var duz = 0.0;
            var l = 0.0;
            var startX = 0.0;
            var endX = 0.0;

            GeometryPoint pointHead = curve.HeadPoint;
            GeometryPoint pointEnd = curve.EndPoint;
            GeometryPoint pHead = new GeometryPoint();
            GeometryPoint pEnd = new GeometryPoint();

            // startX and endX are both zero, so tol is zero. Any nonzero distance takes the offset
            // branch, and a zero distance copies the end points unchanged.
            var tol = endX - startX;

            if (pointHead.X == pointEnd.X && pointHead.Z == pointEnd.Z)
            {
                return new GeometryCurve(pHead, pEnd);
            }

            if (Math.Abs(distance) > tol)
            {
                dx = pointEnd.X - pointHead.X;
                dz = pointEnd.Z - pointHead.Z;
                l = Math.Sqrt(dx*dx + dz*dz);
                dux = distance/l;
                duz = dux*dx;
                dux = dux*dz;
                pHead.X = pointHead.X - dux;
                pEnd.X = pointEnd.X - dux;
                pHead.Z = pointHead.Z + duz;
                pEnd.Z = pointEnd.Z + duz;
            }
            else
            {
                pHead.X = pointHead.X;
                pEnd.X = pointEnd.X;
                pHead.Z = pointHead.Z;
                pEnd.Z = pointEnd.Z;
            }

            return new GeometryCurve(pHead, pEnd);
        }

        /// <summary>
        /// Inwards locations and the RingtoetsWti2017 method need WaterLevelRiver; all other cases
        /// need WaterLevelRiverLow. A NaN value counts as no water level.
        /// </summary>
        private bool HasWaterLevel(Location location)
        {
            bool hasWaterLevel = !double.IsNaN((location.Inwards || location.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
                ? location.WaterLevelRiver 
                : location.WaterLevelRiverLow);
            return hasWaterLevel;
        }

        private void AssignLocationParameters(Location location)
        {
            this.location = location;
            this.location.Surfaceline.SortPoints();
        }
        /// <summary>
        /// Appends the PL1 points from the creator to the phreatic line, creating the line when it
        /// is absent; UpdateWaternet has already cleared the old points. It also adds the surface
        /// line as a waternet line whose head is the phreatic line.
        /// </summary>
        private void AssignPl1AsPhreaticLine()
        {
            GeometryPointString newWaternetLine = plLinesCreator.CreatePLLine1ByExpertKnowledge(location);

            if (waternet.PhreaticLine == null)
            {
                waternet.PhreaticLine = new PhreaticLine
                                            {
                                                Name = "Phreatic Line"
                                            };
            }
            waternet.PhreaticLine.Points.AddRange(newWaternetLine.Points);

            /* Add surface line as waternet line */
            WaternetLine waternetLine = new WaternetLine {Name = "Surface line"};
            for (int j = 0; j < location.Surfaceline.Geometry.Points.Count; j++)
            {
                GeometryPoint geometryPoint = location.Surfaceline.Geometry.Points[j];
                // Surface-line points with a NaN x are left out of the waternet line.
                if (double.IsNaN(geometryPoint.X))
                {
                    continue;
                }
                // The waternet line gets Clone() results rather than the surface line's own point
                // instances.
                waternetLine.Points.Add((GeometryPoint) geometryPoint.Clone());
            }
            waternetLine.HeadLine = waternet.PhreaticLine;

            waternet.AddWaternetLine(waternetLine);
        }

        /// <summary>
        /// Creates PL2 from the creator's head line. The waternet line is the top of the bottom
        /// aquifer raised by the penetration length and trimmed where it rises above the surface
        /// line; for example, an aquifer top at -5 with a penetration length of 0.5 becomes -4.5.
        /// With an in-between cluster, two more zones that share Head 2 are added.
        /// </summary>
        private void AssignPl2()
        {
            double penetrationLength = location.PenetrationLength;
            GeometryPointString newHeadLine = plLinesCreator.CreatePLLine2ByExpertKnowledge(location);

            // An empty head line means no PL2 at all, including the in-between penetration zones.
            if (newHeadLine.Points.Count <= 0)
            {
                return;
            }

            WaternetLine waternetLine = new WaternetLine {Name = "Penetration zone 1"};
            GeometryPointString surfaceLinesAquifers = GetAquiferGeometrySurface(true, GeometryTopBottom.Top);
            if (surfaceLinesAquifers != null)
            {
                waternetLine.HeadLine = new HeadLine {Name = "Head 2"};
                waternetLine.HeadLine.Points.Clear();
                waternetLine.HeadLine.Points.AddRange(newHeadLine.Points);

                waternetLine.Points.AddRange(surfaceLinesAquifers.Points);

                // The points are shifted in place, on the point string returned by
                // GetAquiferGeometrySurface.
                foreach (var point in waternetLine.Points)
                {
                    point.Z = point.Z + penetrationLength;
                }
                RemovePlLinePointsAboveSurfaceLine(waternetLine);

                waternet.AddWaternetLine(waternetLine);

                // Head 2 is registered once, although the in-between zones below refer to the same
                // instance.
                waternet.HeadLineList.Add(waternetLine.HeadLine);
            }

            if (location.DikeSoilScenario != DikeSoilScenario.ClayDikeOnSand)
            {
                if (inBetweenAquiferLayerTop != null && inBetweenAquiferLayerBottom != null)
                {
                    // -	PL 3  varies in case of different soil profiles. It is the upper geometry of confined aquifer (top part)
                    WaternetLine waternetLinePartTop = new WaternetLine { Name = "Penetration zone 3" };
                    
                    // Headline is the penetration line under the water level
                    waternetLinePartTop.HeadLine = waternetLine.HeadLine;
                    
                    // but is still shifted.

                    GeometryPointString surfaceLinesAquifersTop = GetAquiferGeometrySurface(false, GeometryTopBottom.Top);
                    // A missing top surface stops PL2 here, so neither in-between zone is added.
                    if (surfaceLinesAquifersTop == null)
                    {
                        return;
                    }
                    waternetLinePartTop.Points.AddRange(surfaceLinesAquifersTop.Points);
                    foreach (var point in waternetLinePartTop.Points)
                    {
                        point.Z = point.Z + penetrationLength;
                    }
                    RemovePlLinePointsAboveSurfaceLine(waternetLinePartTop);
                    waternet.AddWaternetLine(waternetLinePartTop);
                    

                    // -	Line PL 2 varies in case of different soil profiles. It is the top geometry of confined aquifer (bottom part)
                    var waternetLinePartBottom = new WaternetLine { Name = "Penetration zone 2" };
                    waternetLinePartBottom.HeadLine = waternetLine.HeadLine;
                    var surfaceLinesAquifersBottom = GetAquiferGeometrySurface(false, GeometryTopBottom.Bottom);
                    // When the bottom surface is missing, zone 3 has already been added and stays.
                    if (surfaceLinesAquifersBottom == null)
                    {
                        return;
                    }
                    waternetLinePartBottom.Points.AddRange(surfaceLinesAquifersBottom.Points);
                    foreach (var point in waternetLinePartBottom.Points)
                    {
                        // Zone 2 is moved down by the penetration length, not up, and unlike the
                        // other zones it is not trimmed against the surface line.
                        point.Z = point.Z - penetrationLength;
                    }
                    waternet.AddWaternetLine(waternetLinePartBottom);
                }
            }
        }

        /// <summary>
        /// Adds the crossings with the surface line as points, sorts the points, then removes each
        /// point lying more than 1e-8 above the surface. Example: a line (0,-1), (10,-1), (20,-1)
        /// under a surface dipping to -3 at x = 10 and crossing -1 near x = 6.67 and 13.33 keeps
        /// (0,-1), (6.67,-1), (13.33,-1) and (20,-1). When there are no crossings, the line is left
        /// unchanged.
        /// </summary>
        private void RemovePlLinePointsAboveSurfaceLine(WaternetLine waternetLine)
        {
            List<GeometryPoint> intersectionPoints = DetermineIntersectionPointsBetweenWaternetLineAndSurfaceLine(location.Surfaceline, waternetLine);

            if (intersectionPoints != null)
            {
                foreach (GeometryPoint point in intersectionPoints)
                {
                    waternetLine.Points.Add(point);
                }
                waternetLine.Points.Sort();
                for (int indexPoint = 0; indexPoint < waternetLine.Count; indexPoint++)
                {
                    // The surface height is interpolated at the point's x on the surface line
                    // geometry.
                    double zLevelSurface = location.Surfaceline.Geometry.GetZAtX(waternetLine.Points[indexPoint].X);
                    //If waternetLine.Points[i].Z equals to zLevelSurface you can not remove the geometry point,
                    //cause then this point is used to calculate another segment. After that is removes and it goes wrong.
                    if (Math.Abs(waternetLine.Points[indexPoint].Z - zLevelSurface) > 1e-08)
                    {
                        if (waternetLine.Points[indexPoint].Z > zLevelSurface)
                        {
                            waternetLine.Points.Remove(waternetLine.Points[indexPoint]);
                            // Stepping back makes the next iteration check the point that moved
                            // into this index after the removal.
                            indexPoint --;
                        } 
                    }
                }
            }
        }

        /// <summary>
        /// Creates PL3, whose waternet line is the top of the bottom aquifer with no penetration
        /// shift and no trimming. If no aquifer surface is found, nothing is added, not even the
        /// head line.
        /// </summary>
        private void AssignPl3()
        {
            GeometryPointString newHeadLine = plLinesCreator.CreatePLLine3ByExpertKnowledge(location);

            if (newHeadLine != null)
            {
                WaternetLine waternetLine = new WaternetLine {Name = "pl3"};
                waternetLine.HeadLine = new HeadLine {Name = "Head 3"};
                waternetLine.HeadLine.Points.Clear();
                waternetLine.HeadLine.Points.AddRange(newHeadLine.Points);

                GeometryPointString surfaceLinesAquifers = GetAquiferGeometrySurface(true, GeometryTopBottom.Top);
                if (surfaceLinesAquifers == null)
                {
                    return;
                }
                waternetLine.Points.AddRange(surfaceLinesAquifers.Points);

                waternet.AddWaternetLine(waternetLine);

                waternet.HeadLineList.Add(waternetLine.HeadLine);
            }
        }

        /// <summary>
        /// Creates PL4 for the in-between aquifer cluster. With a 2D profile, a single waternet
        /// line follows the closed contour of the cluster. With a 1D profile, two horizontal lines
        /// at the cluster's top and bottom levels share Head 4, and Head 4 is registered only once.
        /// </summary>
        private void AssignPl4()
        {
            GeometryPointString newHeadLine = plLinesCreator.CreatePLLine4ByExpertKnowledge(location);

            if (newHeadLine != null)
            {
                if (newHeadLine.Points.Count > 0)
                {
                    WaternetLine waternetLine = new WaternetLine {Name = "In between aquifer"};
                    waternetLine.HeadLine = new HeadLine {Name = "Head 4"};
                    waternetLine.HeadLine.Points.Clear();
                    waternetLine.HeadLine.Points.AddRange(newHeadLine.Points);
                    var allPoints = new List<GeometryPoint>();

                    if (profile2D != null)
                    {
                        GeometryPointString contourOfInBetweenSoilProfiles =
                            GetContourOfInBetweenClusterOfAquifers();

                        allPoints.AddRange(contourOfInBetweenSoilProfiles.Points);

                        waternetLine.Points.AddRange(allPoints);

                        waternet.AddWaternetLine(waternetLine);

                        waternet.HeadLineList.Add(waternetLine.HeadLine);
                    }
                    else
                    {
                        double levelInBetweenAquiferTop = GetZLevelAquifer1DProfile(
                            GeometryTopBottom.Top, false);
                        GeometryPointString surfaceLinesAquifersTop =
                            CreateGeometryPointString(levelInBetweenAquiferTop);
                        waternetLine.Points.AddRange(surfaceLinesAquifersTop.Points);

                        var waternetLineSecond = new WaternetLine();
                        waternetLineSecond.Name = "In between aquifer";
                        waternetLineSecond.HeadLine = waternetLine.HeadLine;

                        double levelInBetweenAquiferBottom = GetZLevelAquifer1DProfile(
                            GeometryTopBottom.Bottom, false);
                        GeometryPointString surfaceLinesAquifersBottom =
                            CreateGeometryPointString(levelInBetweenAquiferBottom);
                        waternetLineSecond.Points.AddRange(surfaceLinesAquifersBottom.Points);

                        waternet.AddWaternetLine(waternetLine);
                        waternet.AddWaternetLine(waternetLineSecond);

                        waternet.HeadLineList.Add(waternetLine.HeadLine);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one boundary of an aquifer. isBottomAquifer picks the bottom aquifer whatever
        /// topBottom says; otherwise topBottom picks the top in-between layer or the bottom layer
        /// of the cluster. topBottom also picks which edge of that surface is returned. With a 1D
        /// profile, the result is a horizontal line, for example (minX,-3) to (maxX,-3) for a layer
        /// top at -3.
        /// </summary>
        private GeometryPointString GetAquiferGeometrySurface(bool isBottomAquifer, GeometryTopBottom topBottom)
        {
            if (profile2D != null)
            {
                GeometryPointString geometryCurvesAquifersx = null;
                GeometrySurface geometryAquifer;
                if (isBottomAquifer)
                {
                    geometryAquifer = GeometrySurfaceAquifer(true, true);
                }
                else if (topBottom == GeometryTopBottom.Top)
                {
                    geometryAquifer = GeometrySurfaceAquifer(false, true);
                }
                else
                {
                    geometryAquifer = GeometrySurfaceAquifer(false, false);
                }

                if (geometryAquifer != null)
                {
                    if (topBottom == GeometryTopBottom.Top)
                    {
                        geometryCurvesAquifersx = geometryAquifer.DetermineTopGeometrySurface();
                    }
                    else
                    {
                        geometryCurvesAquifersx = geometryAquifer.DetermineBottomGeometrySurface();
                    }

                    return geometryCurvesAquifersx;
                }

                // Null when no 2D layer is found at the sample point; callers treat that as
                // nothing to draw.
                return null;
            }
            else
            {
                double levelInBetweenAquiferTop = GetZLevelAquifer1DProfile(
                     topBottom, isBottomAquifer);

                return CreateGeometryPointString(levelInBetweenAquiferTop);
            }
        }

        /// <summary>
        /// With a 2D profile, it builds a closed outline: the top of the top layer from left to
        /// right, the bottom of the bottom layer in reverse, then the first point again. Example:
        /// top (0,-2), (10,-2) and bottom (0,-4), (10,-4) give (0,-2), (10,-2), (10,-4), (0,-4),
        /// (0,-2). With a 1D profile, the top line and the bottom line are appended left to right,
        /// and the result is not closed.
        /// </summary>
        private GeometryPointString GetContourOfInBetweenClusterOfAquifers()
        {
            GeometryPointString resultCurves;

            if (profile2D != null)
            {
                GeometrySurface geometryTopAquifer = GeometrySurfaceAquifer(false, true);
                GeometrySurface geometryBottomAquifer = GeometrySurfaceAquifer(false, false);

                if (inBetweenAquiferLayerTop != null && inBetweenAquiferLayerBottom != null)
                {
                    GeometryPointString topGeometrySurfaceAquifer =
                        geometryTopAquifer.DetermineTopGeometrySurface();
                    GeometryPointString bottomGeometrySurfaceAquifer =
                        geometryBottomAquifer.DetermineBottomGeometrySurface();

                    topGeometrySurfaceAquifer.SortPointsByXAscending();
                    bottomGeometrySurfaceAquifer.Points.Sort();

                    // resultCurves is the same instance as the top boundary, so adding to it
                    // extends that point string.
                    resultCurves = topGeometrySurfaceAquifer;

                    bottomGeometrySurfaceAquifer.Points.Sort();

                    for (int i = bottomGeometrySurfaceAquifer.Count - 1; i >= 0; i--)
                    {
                        resultCurves.Points.Add(bottomGeometrySurfaceAquifer[i]);
                    }
                    resultCurves.Points.Add(topGeometrySurfaceAquifer[0]);

                    return resultCurves;
                }

                return null;
            }
            else
            {
                double levelInBetweenAquiferTop = GetZLevelAquifer1DProfile(
                    GeometryTopBottom.Top, false);
                GeometryPointString curvesAquifersTop = CreateGeometryPointString(levelInBetweenAquiferTop);

                double levelInBetweenAquiferBottom = GetZLevelAquifer1DProfile(
                    GeometryTopBottom.Bottom, false);
                GeometryPointString curvesAquifersBottom =
                    CreateGeometryPointString(levelInBetweenAquiferBottom);

                resultCurves = curvesAquifersTop;
                foreach (GeometryPoint point in curvesAquifersBottom.Points)
                {
                    resultCurves.Points.Add(point);
                }

                return resultCurves;
            }
        }

        /// <summary>
        /// Looks up the level of the first layer in profile1D whose soil matches the chosen aquifer
        /// soil. If no layer matches, FirstOrDefault yields 0.0 rather than an error.
        /// </summary>
        private double GetZLevelAquifer1DProfile(GeometryTopBottom topBottom, bool isBottomAquifer)
        {
            double zLevel;
            if (isBottomAquifer)
            {
                if (topBottom == GeometryTopBottom.Top)
                {
                    zLevel = profile1D.Layers
                        .Where(
                            l =>
                            l.Soil == bottomAquifer)
                        .Select(l => l.TopLevel)
                        .FirstOrDefault();
                }
                else
                {
                    zLevel = profile1D.Layers
                        .Where(
                            l =>
                            l.Soil == bottomAquifer)
                        .Select(l => l.BottomLevel)
                        .FirstOrDefault();
                }
            }
            else
            {
                if (topBottom == GeometryTopBottom.Top)
                {
                    zLevel = profile1D.Layers
                        .Where(
                            l =>
                            l.Soil == inBetweenAquifer)
                        .Select(l => l.TopLevel)
                        .FirstOrDefault();
                }
                else
                {
                    zLevel = profile1D.Layers
                        .Where(
                            l =>
                            l.Soil == inBetweenAquifer)
                        .Select(l => l.BottomLevel)
                        .FirstOrDefault();
                }
            }

            return zLevel;
        }

        /// <summary>
        /// Makes a two-point horizontal line at zLevel spanning the surface line's smallest to
        /// largest x, with y = 0. Enumerable Max and Min throw on a surface line without points.
        /// </summary>
        private GeometryPointString CreateGeometryPointString(double zLevel)
        {
            var geometryPointString = new GeometryPointString();
            var maxX = location.Surfaceline.Geometry.Points.Max(p => p.X);
            var minX = location.Surfaceline.Geometry.Points.Min(p => p.X);

            geometryPointString.Points.Add(new GeometryPoint(minX, 0, zLevel));
            geometryPointString.Points.Add(new GeometryPoint(maxX, 0, zLevel));

            return geometryPointString;
        }

        /// <summary>
        /// Finds the 2D surface of an aquifer by taking the layer level from a 1D profile at the
        /// middle of AquiferBegin and AquiferEnd. It then samples profile2D at x = AquiferBegin,
        /// halfway between that layer's top and bottom. When either characteristic point is
        /// missing, the minimum x of the surface line is used for both.
        /// </summary>
        private GeometrySurface GeometrySurfaceAquifer(bool isBottomAquifer, bool isTopInBetweenAquifer)
        {
            SoilLayer1D aquiferLayer = null;
            GeometryPoint aquiferStartPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.AquiferBegin);

            GeometryPoint aquiferEndPoint = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.AquiferEnd);
            double inBetweenAquiferStart;
            double middleOfInBetweenAquifer;
            if ((aquiferStartPoint != null) && (aquiferEndPoint != null))
            {
                inBetweenAquiferStart = aquiferStartPoint.X;
                middleOfInBetweenAquifer = (aquiferEndPoint.X + inBetweenAquiferStart) / 2;
            }
            else
            {
                inBetweenAquiferStart = location.Surfaceline.Geometry.GetMinX();
                middleOfInBetweenAquifer = inBetweenAquiferStart;
            }
            SoilProfile1D currentProfile1D = location.SoilProfile2D != null
                                                 ? location.SoilProfile2D.GetSoilProfile1D(middleOfInBetweenAquifer)
                                                 : location.SoilProfile1D;

            // Only reached when the location has neither a 2D nor a 1D profile.
            if (currentProfile1D == null)
            {
                throw new Exception("No soil profile is present.");
            }
            // isBottomAquifer takes precedence; isTopInBetweenAquifer only chooses between the top
            // in-between layer and the bottom layer of the cluster.
            if (isBottomAquifer)
            {
                aquiferLayer = currentProfile1D.BottomAquiferLayer;
            }
            else if (isTopInBetweenAquifer)
            {
                aquiferLayer = currentProfile1D.InBetweenAquiferLayer;
            }
            else
            {
                aquiferLayer = currentProfile1D.BottomLayerOfInBetweenAquiferCluster;
            }

            GeometryPoint middleLayerPoint = new GeometryPoint();
            middleLayerPoint.X = inBetweenAquiferStart;
            // Example: a layer from -3 down to -7 is sampled at z = -5, well inside the layer
            // rather than on a boundary.
            middleLayerPoint.Z = (aquiferLayer.TopLevel + aquiferLayer.BottomLevel) / 2;

            var layer = profile2D.GetSoilLayer(middleLayerPoint);
            return layer != null ? layer.GeometrySurface : null;
        }

        /// <summary>
        /// Starts at the highest point among those at the loop's smallest x and chains from the
        /// curve whose head is that point; First throws if no curve starts there. The loop's own
        /// CurveList is passed on and emptied by the ordering.
        /// </summary>
        private List<GeometryCurve> OrderCurves(GeometryLoop loop)
        {
            var minX = loop.GetMinX();
            var listPoints = loop.GetPointsAtX(minX);
            var topLeftPoint = listPoints.OrderByDescending(p => p.Z).First();
            var firstCurve = loop.CurveList.First(c => c.HeadPoint == topLeftPoint);

            return OrderCurves(firstCurve, loop.CurveList);
        }

        /// <summary>
        /// A new loop holding the same curve objects in its own list, so ordering it and emptying
        /// that list leaves the surface's outer loop unchanged.
        /// </summary>
        private GeometryLoop GetGeometrySurfaceCurvesCopy(GeometrySurface geometrySurface)
        {
            var geometryCurves = new GeometryLoop();

            foreach (var curve in geometrySurface.OuterLoop.CurveList)
            {
                geometryCurves.CurveList.Add(curve);
            }

            return geometryCurves;
        }

        /// <summary>
        /// Finds a curve that ends where the current one ends and returns a new curve running from
        /// its end back to its head. The differing-head condition stops the current curve's own
        /// twin from being chosen. The matched original is removed from the list.
        /// </summary>
        private GeometryCurve GetNextCurveReversed(GeometryCurve curve, List<GeometryCurve> boundaryCurves)
        {
            foreach (GeometryCurve boundaryCurve in boundaryCurves)
            {
                if (curve.EndPoint == boundaryCurve.EndPoint && curve.HeadPoint != boundaryCurve.HeadPoint)
                {
                    boundaryCurves.Remove(boundaryCurve);
                    return new GeometryCurve(boundaryCurve.EndPoint, boundaryCurve.HeadPoint);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads all aquifer layers from the given slice. When there is no bottom aquifer it
        /// returns early, and UpdateWaternet then reads none of the other aquifer fields.
        /// </summary>
        private void DetermineAquifers(SoilProfile1D currentProfile1D)
        {
            bottomAquiferLayer = currentProfile1D.BottomAquiferLayer;
            if (bottomAquiferLayer == null)
            {
                return;
            }

            bottomAquifer = bottomAquiferLayer.Soil;
            inBetweenAquiferLayerTop = currentProfile1D.InBetweenAquiferLayer;
            // Without an in-between layer, the soil is null, so the 1D level lookups for it find
            // no layer.
            inBetweenAquifer = inBetweenAquiferLayerTop != null ? inBetweenAquiferLayerTop.Soil : null;

            inBetweenAquiferLayerBottom = currentProfile1D.BottomLayerOfInBetweenAquiferCluster;
        }

        /// <summary>
        /// Collects the soils of every non-aquifer surface in the 2D profile or every non-aquifer
        /// layer in the 1D profile. A soil that occurs several times appears several times; callers
        /// only test whether the list is empty.
        /// </summary>
        private List<Soil> DetermineAquitards()
        {
            var aquitards = new List<Soil>();
            if (profile2D != null)
            {
                aquitards.AddRange(profile2D.Surfaces.Where(s => !s.IsAquifer).Select(s => s.Soil));
            }
            else
            {
                aquitards.AddRange(profile1D.Layers.Where(s => !s.IsAquifer).Select(s => s.Soil));
            }

            return aquitards;
        }

        /// <summary>
        /// Tests every surface-line segment against every waternet-line segment in the x-z plane,
        /// with y set to 0. It returns null instead of an empty list when nothing crosses, which
        /// RemovePlLinePointsAboveSurfaceLine relies on to leave the line untouched.
        /// </summary>
        private static List<GeometryPoint> DetermineIntersectionPointsBetweenWaternetLineAndSurfaceLine(SurfaceLine2 surfaceLine, WaternetLine waternetLine)
        {
            IList<GeometryPoint> surfaceLinePoints = surfaceLine.Geometry.Points;
            List<GeometryPoint> intersectionPoints = new List<GeometryPoint>();
            for (int i = 1; i < surfaceLinePoints.Count; i++)
            {
                var surfacelineSegment = new Line();
                surfacelineSegment.SetBeginAndEndPoints(new GeometryPoint(surfaceLinePoints[i - 1].X, 0, surfaceLinePoints[i - 1].Z), new GeometryPoint(surfaceLinePoints[i].X, 0, surfaceLinePoints[i].Z));
                for (int j = 1; j < waternetLine.Count; j++)
                {
                    var waternetLineSegment = new Line();
                    waternetLineSegment.SetBeginAndEndPoints(new GeometryPoint(waternetLine[j-1].X, 0, waternetLine[j-1].Z), new GeometryPoint(waternetLine[j].X, 0, waternetLine[j].Z));
                    var intersectionPoint = surfacelineSegment.GetIntersectPointXZ(waternetLineSegment);

                    if (intersectionPoint != null)
                    {
                        intersectionPoints.Add(intersectionPoint);
                    }
                }
            }

            if (intersectionPoints.Count == 0)
            {
                return null;
            }

            return intersectionPoints;
        }
    }
}
