/*
 * Rebuilds a Waternet (phreatic line, head lines and the waternet lines that carry them) from a
 * Location's surface line, soil profile and head values. UpdateWaternet is the only entry point
 * that fills the shared fields (waternet, location, profile1D, profile2D, the aquifer fields and
 * isPl4Created), and every private method reads them, so those methods only work inside that call.
 * The phreatic line (PL1) is built first. Then, depending on the dike soil scenario and the
 * aquifers found in a 1D profile, head lines for PL2, PL3 and PL4 and lines at aquifer boundaries,
 * penetration zones and hydrostatic zone bottoms are added. In CreateWaternet mode the waternet
 * lines are rebuilt from geometry; in the other modes existing waternet lines are looked up by
 * name and only get new head lines. Change events are raised before the lists are cleared and
 * again after the rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;
using Quarovan.Standard.Validation;

namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// WaternetCreatorWTI is an implementation of the interface IWaternetCreator for WTI.
    /// This class creates water lines (PL-lines) and water net (phreatic line + head lines).
    /// </summary>
    public class WaternetCreatorWTI : IWaternetCreator
    {
        /// <summary>
        /// Reused across calls; UpdateWaternet sets its Inwards and UnitWeightWater each time
        /// before any CreatePLLine call.
        /// </summary>
        private readonly PlLinesCreatorWTI plLinesCreator = new PlLinesCreatorWTI();

        /// <summary>
        /// Soil of the bottom aquifer layer, matched against layer soils in
        /// GetZLevelAquifer1DProfile to find the aquifer's levels in the 1D profile.
        /// </summary>
        private Soil bottomAquifer;
        /// <summary>
        /// Set by DetermineAquifers; a null value makes UpdateWaternet skip PL2, PL3 and PL4
        /// entirely.
        /// </summary>
        private SoilLayer1D bottomAquiferLayer;
        /// <summary>
        /// Soil of the top layer of the in-between aquifer cluster, or null when the profile has
        /// none.
        /// </summary>
        private Soil inBetweenAquifer;
        /// <summary>
        /// Bottom layer of the in-between aquifer cluster; PL4 and penetration zones 2 and 3 need
        /// both this and the top layer to be non-null.
        /// </summary>
        private SoilLayer1D inBetweenAquiferLayerBottom;
        private SoilLayer1D inBetweenAquiferLayerTop;
        /// <summary>
        /// Per-call context set in UpdateWaternet; a non-null profile2D makes the geometry helpers
        /// use 2D layer surfaces instead of flat lines at 1D levels.
        /// </summary>
        private Location location;
        private SoilProfile1D profile1D;
        private SoilProfile2D profile2D;
        private Waternet waternet;
        /// <summary>
        /// Set only after PL4 has been created;
        /// EnsureHydrostaticPorePressureInLayersWhereThePhreaticLinePasses reads it to choose which
        /// existing line to compare layer bottoms against.
        /// </summary>
        private bool isPl4Created;

        #region Implementation of IWaternetCreator

        /// <summary>
        /// Update the waternet to the current condition of the location
        /// </summary>
        public void UpdateWaternet(Waternet waternet, Location location)
        {
            // The river water level is the only input checked here; when it is NaN an error is
            // logged and the waternet is left unchanged.
            if (!HasWaterLevel(location))
            {
                LogManager.Add(new LogMessage(LogMessageType.Error, this, "Cannot update waternet if no water level is available."));
                return;
            }

            this.waternet = waternet;
            // Maps each kept waternet line to the name of its head line, so it can be relinked by
            // name after the head line objects are replaced.
            var criticalLayers = new Dictionary<WaternetLine, string>();

            if (waternet.PhreaticLine != null)
            {
                // Points are cleared because CreatePhreaticLineAndAssignItToSurfaceLine appends
                // the new PL1 points to them.
                DataEventPublisher.BeforeChange(waternet.PhreaticLine.Points);
                waternet.PhreaticLine.Points.Clear();
            }

            DataEventPublisher.BeforeChange(this.waternet.WaternetLineList);
            DataEventPublisher.BeforeChange(this.waternet.HeadLineList);

            this.waternet = waternet;
            // IsGenerated is true only in CreateWaternet mode.
            this.waternet.IsGenerated = location.WaternetCreationMode == WaternetCreationMode.CreateWaternet;

            if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
            {
                // In CreateWaternet mode every waternet line is discarded and rebuilt; in the
                // other modes the existing lines stay and the Create methods find them by name.
                this.waternet.WaternetLineList.Clear();
            }
            else
            {
                // Store layers references on phreatic and head lines
                foreach (var p in this.waternet.WaternetLineList)
                {
                    if (p.HeadLine != null)
                    {
                        // The name is stored instead of the object because HeadLineList is cleared
                        // just below.
                        criticalLayers[p] = p.HeadLine.Name;
                    }
                }
            }

            // Clear head lines (waternet type lines)
            this.waternet.HeadLineList.Clear();

            // These must be set before the first CreatePLLine call, which happens in
            // CreatePhreaticLineAndAssignItToSurfaceLine.
            plLinesCreator.Inwards = location.Inwards;
            plLinesCreator.UnitWeightWater = waternet.UnitWeight;

            // Stores the location and sorts its surface line points in place before any line is
            // built from them.
            AssignLocationParameters(location);
            // Reset on each call so nothing from an earlier location is used.
            profile1D = null;
            profile2D = null;
            isPl4Created = false;

            if (location.SoilProfile2D != null)
            {
                profile2D = location.SoilProfile2D;

               // The 1D profile is sampled halfway between the inner crest and the inner toe. For
               // example, a toe at X 40 and a crest at X 30 give x = 35. If either point is
               // missing, the smallest X of the surface line is used instead.
               GeometryPoint characteristicPointInnerToe = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
               GeometryPoint characteristicPointDikeTopAtField = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);

               double x = characteristicPointInnerToe != null && characteristicPointDikeTopAtField != null ? (characteristicPointInnerToe.X + characteristicPointDikeTopAtField.X)/2 : location.Surfaceline.Geometry.GetMinX();

                // Even with a 2D profile, the aquifer detection below works on this single
                // vertical cross-section.
                profile1D = location.SoilProfile2D.GetSoilProfile1D(x);
            }
            else
            {
                profile1D = location.SoilProfile1D;
            }

            // Runs first because every later step reads waternet.PhreaticLine, and this call
            // creates it when it is missing.
            CreatePhreaticLineAndAssignItToSurfaceLine();

            // Some scenarios have other criteria for determining the head lines
            if (location.DikeSoilScenario == DikeSoilScenario.SandDikeOnSand)
            {
                // This scenario only applies for macro stability inwards
                var aquitards = DetermineAquitards();
                // In this scenario no PL2 to PL4 head lines are made; the presence of any
                // non-aquifer soil is logged as an error.
                if (aquitards.Any())
                {
                    LogManager.Add(new LogMessage(LogMessageType.Error, location, LocalizationManager.GetTranslatedText(typeof(WaternetCreator), "SandDikeOnSandWarning")));
                }
            }
            else
            {
                // Determine if there are one or more aquifers in the soil profile
                DetermineAquifers(profile1D);

                // With no bottom aquifer, PL2, PL3 and PL4 are skipped, but the hydrostatic zone
                // lines are still made.
                if (bottomAquiferLayer != null)
                {
                    var aquitards = DetermineAquitards();

                    if (aquitards.Any())
                    {
                        // Order matters. PL2 needs at least one aquitard. PL3 additionally needs a
                        // numeric HeadInPLLine3. PL4 additionally needs both in-between aquifer
                        // layers, a numeric HeadInPLLine4 and a scenario other than
                        // ClayDikeOnSand.
                        CreatePl2AndAssignItToPenetrationZones();

                        if (!double.IsNaN(location.HeadInPLLine3))
                        {
                            CreatePl3AndAssignItToDeepestAquifer();

                            if (inBetweenAquiferLayerTop != null && inBetweenAquiferLayerBottom != null && !double.IsNaN(location.HeadInPLLine4) && location.DikeSoilScenario != DikeSoilScenario.ClayDikeOnSand)
                            {
                                CreatePl4AndAssignItToInBetweenAquifer();
                                // Read by the next step to compare layer bottoms with the
                                // in-between aquifer contour instead of the bottom aquifer top.
                                isPl4Created = true;
                            }
                        }
                    }
                }

                // Runs after PL2 to PL4 so it can skip layers whose bottom already lies on a line
                // created by those steps.
                EnsureHydrostaticPorePressureInLayersWhereThePhreaticLinePasses();
            }

            // Reassign head lines by name
            if (location.WaternetCreationMode == WaternetCreationMode.CreatePhreaticAndHeadLinesOnly)
            {
                // Only in this mode: each kept line whose old head line was cleared gets the new
                // head line with the stored name, or null if no head line has that name now.
                foreach (var line in criticalLayers.Keys)
                {
                    // The phreatic line is not in HeadLineList, so it is excluded here explicitly
                    // to keep lines that point at it.
                    if (!this.waternet.HeadLineList.Contains(line.HeadLine) && line.HeadLine != this.waternet.PhreaticLine)
                    {
                        line.HeadLine = this.waternet.HeadLineList.FirstOrDefault(p => p.Name == criticalLayers[line]);
                    }
                }
            }

            // remove unused head lines
            if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
            {
                // Iterates over a copy because head lines are removed from the list inside the
                // loop.
                HeadLine[] headLines = this.waternet.HeadLineList.ToArray();
                for(int i = 0; i < headLines.Length; i++)
                {
                    var headLine = headLines[i];
                    // A head line survives only if at least one waternet line refers to a head
                    // line with the same name.
                    if (this.waternet.WaternetLineList.All(p => p.HeadLine == null || p.HeadLine.Name != headLine.Name))
                    {
                        this.waternet.HeadLineList.Remove(headLine);
                    }
                }
            }

            // PhreaticLine is non-null here because CreatePhreaticLineAndAssignItToSurfaceLine
            // creates it when it is missing.
            DataEventPublisher.AfterChange(this.waternet, "PhreaticLine");
            DataEventPublisher.DataListModified(this.waternet.PhreaticLine.Points);
            DataEventPublisher.DataListModified(this.waternet.WaternetLineList);
            DataEventPublisher.DataListModified(this.waternet.HeadLineList);
        }

        /// <summary>
        /// Check if the waternet can be generated using the available data
        /// </summary>
        /// <returns>Bool true is update is possible</returns>
        public bool CanGenerateWaternet(Location location)
        {
            // Only results of type Error block generation; warnings and other message types are
            // ignored.
            return location.Validate().Where(v => v.MessageType == ValidationResultType.Error).ToArray().Length == 0;
        }

        #endregion

        #region private methods

        private bool HasWaterLevel(Location location)
        {
            return !double.IsNaN(location.WaterLevelRiver);
        }

        private void AssignLocationParameters(Location location)
        {
            this.location = location;
            this.location.Surfaceline.SortPoints();
        }

        /// <summary>
        /// Appends the PL1 points to the phreatic line, creating the line object if needed. It then
        /// links the "Surface line" waternet line to it, rebuilding that line from the surface
        /// geometry in CreateWaternet mode and reusing the existing one by name otherwise.
        /// </summary>
        private void CreatePhreaticLineAndAssignItToSurfaceLine()
        {
            // Create the phreatic line
            GeometryPointString plLine = plLinesCreator.CreatePLLine(PLLineType.PL1, location);

            if (waternet.PhreaticLine == null)
            {
                waternet.PhreaticLine = new PhreaticLine {Name = "Phreatic Line"};
            }

            waternet.PhreaticLine.Points.AddRange(plLine.Points);

            // Outside CreateWaternet mode this may find nothing, in which case no link is made.
            var waternetLine = waternet.WaternetLineList.FirstOrDefault(p => p.Name == "Surface line");

            if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
            {
                //Make a clone of the surface line and assign it.
                waternetLine = new WaternetLine() { Name = "Surface line" };

                for (int i = 0; i < location.Surfaceline.Geometry.Points.Count; i++)
                {
                    var point = location.Surfaceline.Geometry.Points[i];

                    // Points with NaN X are skipped; the others are cloned so the waternet line
                    // does not share point objects with the surface line.
                    if (double.IsNaN(point.X))
                    {
                        continue;
                    }

                    waternetLine.Points.Add(((GeometryPoint)point.Clone()));
                }
                this.waternet.AddWaternetLine(waternetLine);
            }

            if (waternetLine != null)
            {
                waternetLine.HeadLine = waternet.PhreaticLine;
            }

        }

        /// <summary>
        /// This method Create hydrostatic pore pressure lines
        /// Find all layers where phreatic line passes
        /// Get all the outer loop points of found layers
        /// Remove unnecessary points
        /// These are the bottom hydrostatic pore pressure lines
        /// </summary>
        private void EnsureHydrostaticPorePressureInLayersWhereThePhreaticLinePasses()
        {
            // Create head line in this layer if intersection points were found
            var allLayers = GetListOfLayersWherePhreaticLinePasses();

            // Reference line for the coincidence test: the closed in-between aquifer contour when
            // PL4 exists, otherwise the top of the bottom aquifer. Either can be null in 2D.
            GeometryPointString alreadyExistingWaternetLine;
            if (isPl4Created)
            {
                alreadyExistingWaternetLine = GetContourOfInBetweenClusterOfAquifers();
            }
            else
            {
                alreadyExistingWaternetLine = GetAquiferGeometrySurface(true, GeometryTopBottom.Top);
            }

            // Find bottom geometry surface for all layers, except for the ones where plLine 1, 2, 3 or 4 has already been placed
            var lines = new List<GeometryPointString>();
            // The layer list is empty for 1D profiles, because
            // GetListOfLayersWherePhreaticLinePasses needs profile2D, so 1D profiles get no
            // hydrostatic zone lines.
            if (allLayers.Count > 0)
            {
                foreach (var layer in allLayers)
                {
                    var bottomGeometrySurface = layer.GeometrySurface.DetermineBottomGeometrySurface();

                    // Layers whose bottom shares at least two points with the reference line get
                    // no extra line, since a waternet line already lies there.
                    bool coincides = BottomOfLayerCoincidesWithTheRelevantExistingWaternetLine(layer, alreadyExistingWaternetLine);
                    if (!coincides)
                    {
                        lines.Add(bottomGeometrySurface);
                    }
                }
            }

            if (lines.Count != 0)
            {
                var layerNr = 1;

                foreach (var line in lines)
                {
                    var bottomHydrostaticName = "Bottom hydrostatic zone";

                    // Names are numbered only when there is more than one line. For example, three
                    // lines become "Bottom hydrostatic zone (1)", "(2)" and "(3)", in the order
                    // the layers were found.
                    if (lines.Count > 1)
                    {
                        bottomHydrostaticName = "Bottom hydrostatic zone (" + layerNr + ")";
                    }

                    layerNr++;

                    // Outside CreateWaternet mode an existing line with this name is reused; if
                    // none exists, nothing is linked.
                    var plLine = waternet.WaternetLineList.FirstOrDefault(p => p.Name == bottomHydrostaticName);

                    if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                    {
                        plLine = new WaternetLine { Name = bottomHydrostaticName };

                        for (int i = 0; i < line.Points.Count; i++)
                        {
                            var point = line.Points[i];
                            if (double.IsNaN(point.X))
                            {
                                continue;
                            }

                            plLine.Points.Add(((GeometryPoint) point.Clone()));
                        }

                        waternet.AddWaternetLine(plLine);
                    }

                    if (plLine != null)
                    {
                        // Using the phreatic line as head gives hydrostatic pore pressure down to
                        // the layer bottom.
                        plLine.HeadLine = waternet.PhreaticLine;
                    }
                }
            }
        }

        /// <summary>
        /// Tests each phreatic segment against each outer-loop edge of every 2D surface, mapping
        /// geometry X and Z to 2D X and Y. A layer is added once, on its first YesIntersection
        /// result. The list is empty when there is no 2D profile or fewer than two phreatic points.
        /// </summary>
        private List<SoilLayer2D> GetListOfLayersWherePhreaticLinePasses()
        {
            var layers = new List<SoilLayer2D>();

            if (profile2D != null && waternet.PhreaticLine.Points.Count >= 2)
            {
                for (int pntNr = 0; pntNr < waternet.PhreaticLine.Points.Count - 1; pntNr++) // Loop all phreatic lines
                {
                    var linePoint1 = new Point2D {X = waternet.PhreaticLine.Points[pntNr].X, Y = waternet.PhreaticLine.Points[pntNr].Z};
                    var linePoint2 = new Point2D {X = waternet.PhreaticLine.Points[pntNr + 1].X, Y = waternet.PhreaticLine.Points[pntNr + 1].Z};
                    
                    
                    foreach (var layer2D in profile2D.Surfaces)
                    {
                        for (int k = 0; k < layer2D.GeometrySurface.OuterLoop.Points.Count - 1; k++)
                        {
                            var surfacePoint1 = new Point2D
                                                    {
                                                        X = layer2D.GeometrySurface.OuterLoop.Points[k].X,
                                                        Y = layer2D.GeometrySurface.OuterLoop.Points[k].Z
                                                    };
                            var surfacePoint2 = new Point2D
                                                    {
                                                        X = layer2D.GeometrySurface.OuterLoop.Points[k + 1].X,
                                                        Y = layer2D.GeometrySurface.OuterLoop.Points[k + 1].Z
                                                    };

                            var intersectionPoint = new Point2D();
                            var outcome = Routines2D.DetermineIf2DLinesIntersectStrickly(linePoint1, linePoint2, surfacePoint1, surfacePoint2, ref intersectionPoint);
                            var found = outcome == LineIntersection.YesIntersection;

                            if (found && !layers.Contains(layer2D))
                            {
                                layers.Add(layer2D);
                            }
                        }
                    }
                }
            }

            return layers;
        }


        /// <summary>
        /// Compares every bottom point with every reference point using a tolerance of 0.001 on X,
        /// Y and Z, and returns true at two or more matching pairs. For example, bottom (0,0,-5),
        /// (10,0,-5), (20,0,-6) against reference (0,0,-5), (10,0,-5.0005) gives 2 matches, so
        /// true. A null reference line gives false.
        /// </summary>
        private bool BottomOfLayerCoincidesWithTheRelevantExistingWaternetLine(SoilLayer2D layer, GeometryPointString alreadyExistingWaternetLine)
        {
            var bottomGeometrySurface = layer.GeometrySurface.DetermineBottomGeometrySurface();
            int numberCoincides = 0;

            if (alreadyExistingWaternetLine != null)
            {
                for (int i = 0; i < bottomGeometrySurface.Count; i++)
                {
                    GeometryPoint pointBottom = bottomGeometrySurface[i];

                    for (int j = 0; j < alreadyExistingWaternetLine.Count; j++)
                    {
                        GeometryPoint pointWaternetLine = alreadyExistingWaternetLine[j];
                        if (Math.Abs(pointWaternetLine.X - pointBottom.X) < 0.001 && Math.Abs(pointWaternetLine.Y - pointBottom.Y) < 0.001 && Math.Abs(pointWaternetLine.Z - pointBottom.Z) < 0.001)
                        {
                            numberCoincides++;
                        }
                    }
                }
            }

            if (numberCoincides >= 2)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Only acts when PL2 has points. Penetration zone 1 follows the top of the bottom aquifer
        /// raised by the penetration length; a top at -10 with a length of 2 gives -8. It is then
        /// trimmed where it rises above the surface line.
        /// </summary>
        private void CreatePl2AndAssignItToPenetrationZones()
        {
            double penetrationLength = location.PenetrationLength;
            GeometryPointString plLine = plLinesCreator.CreatePLLine(PLLineType.PL2, location);

            if (plLine.Points.Count > 0)
            {
                //Get the aquifer with aquitard bottom geometrysurface Make a clone of the aquifer bottom geometry surface and assign it.
                var tmpGeometryPointString = GetAquiferGeometrySurface(true, GeometryTopBottom.Top);
                var newWaternetLine = waternet.WaternetLineList.FirstOrDefault(p => p.Name == "Penetration zone 1");

                if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                {
                    newWaternetLine = new WaternetLine() {Name = "Penetration zone 1"};
                    if (tmpGeometryPointString != null)
                    {
                        newWaternetLine.Points.AddRange(tmpGeometryPointString.Points);
                        foreach (var point in newWaternetLine.Points)
                        {
                            // The points being shifted are the ones returned by
                            // GetAquiferGeometrySurface, added here with AddRange.
                            point.Z += penetrationLength;
                        }

                        RemovePlLinePointsAboveSurfaceLine(newWaternetLine);
                    }

                    this.waternet.AddWaternetLine(newWaternetLine);
                }

                //Create HeadLine2. 
                HeadLine headline2 = null;
                // Head 2 is created only when the aquifer top contour exists; otherwise the
                // penetration zone lines get a null head.
                if (tmpGeometryPointString != null)
                {
                    headline2 = new HeadLine {Name = "Head 2"};
                    headline2.Points.Clear();
                    headline2.Points.AddRange(plLine.Points);
                    this.waternet.HeadLineList.Add(headline2);
                    if(newWaternetLine != null)
                    {
                        newWaternetLine.HeadLine = headline2;
                    }
                }

                // For an in-between aquifer, zone 3 follows its top raised by the penetration
                // length and zone 2 follows its bottom lowered by it. Both use Head 2, and only
                // zone 3 is trimmed against the surface line.
                if (location.DikeSoilScenario != DikeSoilScenario.ClayDikeOnSand && inBetweenAquiferLayerTop != null && inBetweenAquiferLayerBottom != null)
                {
                    GeometryPointString layer3TopTmpGeometryLine = GetAquiferGeometrySurface(false, GeometryTopBottom.Top);
                    GeometryPointString layer3BottomTmpGeometryLine = GetAquiferGeometrySurface(false, GeometryTopBottom.Bottom);

                    var waternetLine = waternet.WaternetLineList.FirstOrDefault(p => p.Name == "Penetration zone 3");

                    if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                    {
                        waternetLine = new WaternetLine { Name = "Penetration zone 3" };
                        waternetLine.Points.AddRange(layer3TopTmpGeometryLine.Points);
                        foreach (var point in waternetLine.Points)
                        {
                            point.Z += +penetrationLength;
                        }

                        RemovePlLinePointsAboveSurfaceLine(waternetLine);
                        waternet.AddWaternetLine(waternetLine);
                    }

                    if (waternetLine != null)
                    {
                        waternetLine.HeadLine = headline2;
                    }

                    var waternetLine2 = waternet.WaternetLineList.FirstOrDefault(p => p.Name == "Penetration zone 2");
                    
                    if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                    {
                        waternetLine2 = new WaternetLine { Name = "Penetration zone 2" };
                        waternetLine2.Points.AddRange(layer3BottomTmpGeometryLine.Points);
                        foreach (var point in waternetLine2.Points)
                        {
                            point.Z += -penetrationLength;
                        }

                        waternet.AddWaternetLine(waternetLine2);
                    }

                    if (waternetLine2 != null)
                    {
                        waternetLine2.HeadLine = headline2;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the crossing points with the surface line, sorts the points, then drops every
        /// point more than 1e-8 above the surface Z at its X. For example, with the surface at Z 2
        /// for X 5, a point (5, 2.5) is removed. When the lines do not cross, the helper returns
        /// null and no point is removed.
        /// </summary>
        private void RemovePlLinePointsAboveSurfaceLine(WaternetLine waternetLine)
        {
            List<GeometryPoint> intersectionPoints = DetermineIntersectionPointsBetweenWaternetLineAndSurfaceLine(location.Surfaceline, waternetLine);

            if (intersectionPoints != null)
            {
                foreach (GeometryPoint geometryPoint in intersectionPoints)
                {
                    waternetLine.Points.Add(geometryPoint);
                }

                waternetLine.Points.Sort();

                // Removed points above surface line, otherwise D-GEO Serie Macro Stability Inwards will not accept the input
                for (int i = 0; i < waternetLine.Count; i++)
                {
                    var z = location.Surfaceline.Geometry.GetZAtX(waternetLine.Points[i].X);

                    if (Math.Abs(waternetLine.Points[i].Z - z) > 1.0E-08 &&
                        waternetLine.Points[i].Z > z)
                    {
                        waternetLine.Points.Remove(waternetLine.Points[i]);
                        // Steps back so the element shifted into this index after the removal is
                        // also checked.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// PL3 becomes "Head 3". In CreateWaternet mode it is carried by a "pl3" line along the top
        /// of the bottom aquifer; otherwise it goes to the existing "pl3" line, if any.
        /// </summary>
        private void CreatePl3AndAssignItToDeepestAquifer()
        {
            GeometryPointString plLine = plLinesCreator.CreatePLLine(PLLineType.PL3, location);

            if (plLine != null)
            {
                var waternetLine = waternet.WaternetLineList.FirstOrDefault(p => p.Name == "pl3");

                if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                {
                    waternetLine = new WaternetLine { Name = "pl3" };
                    var bottomGeometrySurface = GetAquiferGeometrySurface(true, GeometryTopBottom.Top);
                    waternetLine.Points.AddRange(bottomGeometrySurface.Points);
                    this.waternet.AddWaternetLine(waternetLine);
                }
                
                var headline3 = new HeadLine { Name = "Head 3" };
                headline3.Points.Clear();
                headline3.Points.AddRange(plLine.Points);
                // Head 3 is added even when no waternet line carries it.
                this.waternet.HeadLineList.Add(headline3);

                if (waternetLine != null)
                {
                    waternetLine.HeadLine = headline3;
                }
            }
        }

        /// <summary>
        /// PL4 becomes "Head 4" on the "In between aquifer" line. In 2D that line is the closed
        /// contour of the in-between cluster; in 1D it is a flat line at the cluster's top level. A
        /// 1D profile also gets a flat "In between aquifer B" line at the bottom level with the
        /// same head.
        /// </summary>
        private void CreatePl4AndAssignItToInBetweenAquifer()
        {
            GeometryPointString plLine = plLinesCreator.CreatePLLine(PLLineType.PL4, location);

            if (plLine != null && plLine.Points.Count > 0)
            {
                var waternetLine = waternet.WaternetLineList.FirstOrDefault(p => p.Name == "In between aquifer");

                if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                {
                    waternetLine = new WaternetLine {Name = "In between aquifer"};

                    if (profile2D != null)
                    {
                        var topGeometryPoints = new List<GeometryPoint>();
                        var contur = GetContourOfInBetweenClusterOfAquifers();
                        topGeometryPoints.AddRange(contur.Points);
                        waternetLine.Points.AddRange(topGeometryPoints);
                    }
                    else
                    {
                        var zLevel = GetZLevelAquifer1DProfile(GeometryTopBottom.Top, false);
                        var topGeometryPoints = CreateGeometryPointString(zLevel);
                        waternetLine.Points.AddRange(topGeometryPoints.Points);
                    }

                    waternet.AddWaternetLine(waternetLine);
                }

                var headline4 = new HeadLine { Name = "Head 4"};
                headline4.Points.Clear();
                headline4.Points.AddRange(plLine.Points);
                this.waternet.HeadLineList.Add(headline4);

                if (waternetLine != null)
                {
                    waternetLine.HeadLine = headline4;
                }

                // Make PL-line B as well if the soil profile is 1D
                if (profile2D == null)
                {
                    var waternetLineB = waternet.WaternetLineList.FirstOrDefault(p => p.Name == "In between aquifer B");

                    if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                    {
                        waternetLineB = new WaternetLine { Name = "In between aquifer B" };
                        var zLevelB = GetZLevelAquifer1DProfile(GeometryTopBottom.Bottom, false);
                        var bottomGeometryPoints = CreateGeometryPointString(zLevelB);
                        waternetLineB.Points.AddRange(bottomGeometryPoints.Points);
                        waternet.AddWaternetLine(waternetLineB);
                    }

                    if (waternetLineB != null)
                    {
                        waternetLineB.HeadLine = headline4;
                    }
                }
            }
        }

        /// <summary>
        /// In 2D, picks the surface of the bottom aquifer, the top layer of the in-between cluster
        /// (Top) or its bottom layer (Bottom), and returns that surface's top or bottom boundary.
        /// It returns null when no layer is found. For the bottom aquifer, topBottom only chooses
        /// the boundary. In 1D it returns a flat line at the matching level.
        /// </summary>
        private GeometryPointString GetAquiferGeometrySurface(bool isBottomAquifer, GeometryTopBottom topBottom)
        {
            if (profile2D != null)
            {
                GeometrySurface geometrySurface;
                if (isBottomAquifer)
                {
                    geometrySurface = GeometrySurfaceAquifer(true, true);
                }
                else if (topBottom == GeometryTopBottom.Top)
                {
                    geometrySurface = GeometrySurfaceAquifer(false, true);
                }
                else
                {
                    geometrySurface = GeometrySurfaceAquifer(false, false);
                }

                if (geometrySurface != null)
                {
                    GeometryPointString returnContur;
                    if (topBottom == GeometryTopBottom.Top)
                    {
                        returnContur = geometrySurface.DetermineTopGeometrySurface();
                    }
                    else
                    {
                        returnContur = geometrySurface.DetermineBottomGeometrySurface();
                    }

                    return returnContur;
                }

                return null;
            }

            var zLevel = GetZLevelAquifer1DProfile(topBottom, isBottomAquifer);
            return CreateGeometryPointString(zLevel);
        }

        /// <summary>
        /// In 2D, builds a closed ring: the top boundary of the cluster's top layer sorted by
        /// ascending X, then the bottom boundary of its bottom layer walked backwards, then the
        /// first point again. In 1D it joins two flat lines without closing them; for example,
        /// surface X 0 to 50, top -5 and bottom -8 give (0,-5), (50,-5), (0,-8), (50,-8).
        /// </summary>
        private GeometryPointString GetContourOfInBetweenClusterOfAquifers()
        {
            if (profile2D != null)
            {
                var topSurface = GeometrySurfaceAquifer(false, true);
                var bottomSurface = GeometrySurfaceAquifer(false, false);
                if (inBetweenAquiferLayerTop != null && inBetweenAquiferLayerBottom != null)
                {
                    var topGeometryContour = topSurface.DetermineTopGeometrySurface();
                    var bottomGeometryContour = bottomSurface.DetermineBottomGeometrySurface();
                    topGeometryContour.SortPointsByXAscending();
                    bottomGeometryContour.Points.Sort();

                    //Add intermediate bottomsurfcae layer bottom
                    bottomGeometryContour.Points.Sort();
                    for (int i = bottomGeometryContour.Count - 1; i >= 0; i--)
                    {
                        topGeometryContour.Points.Add(bottomGeometryContour[i]);
                    }

                    //Add intermediate TopSurfaceLayer bottom at the end of the Geometry Psoint String start point
                    //Add to end of geometry point string

                    topGeometryContour.Points.Add(topGeometryContour[0]);

                    return topGeometryContour;
                }

                return null;
            }
            else
            {
                var zLevelTop = GetZLevelAquifer1DProfile(GeometryTopBottom.Top, false);
                var zLevelBottom = GetZLevelAquifer1DProfile(GeometryTopBottom.Bottom, false);
                var topGeometryPoints = CreateGeometryPointString(zLevelTop);
                var bottomGeometryPoints = CreateGeometryPointString(zLevelBottom);

                foreach (var point in bottomGeometryPoints.Points)
                {
                    topGeometryPoints.Points.Add(point);
                }

                return topGeometryPoints;
            }
        }

        private GeometryPointString GetTopSurfaceOfInBetweenClusterOfAquifers()
        {
            if (profile2D != null)
            {
                var topSurface = GeometrySurfaceAquifer(false, true);
                if (inBetweenAquiferLayerTop != null && inBetweenAquiferLayerBottom != null)
                {
                    var topGeometryContour = topSurface.DetermineTopGeometrySurface();
                    topGeometryContour.SortPointsByXAscending();
                    return topGeometryContour;
                }

                return null;
            }
            else
            {
                var zLevelTop = GetZLevelAquifer1DProfile(GeometryTopBottom.Top, false);
                return CreateGeometryPointString(zLevelTop);
            }
        }

        /// <summary>
        /// Uses the first layer of profile1D whose Soil equals the stored aquifer soil; if no layer
        /// matches, FirstOrDefault yields 0.0.
        /// </summary>
        private double GetZLevelAquifer1DProfile(GeometryTopBottom topBottom, bool isBottomAquifer)
        {
            double zLevel;

            if (isBottomAquifer)
            {
                if (topBottom == GeometryTopBottom.Top)
                {
                    zLevel = profile1D.Layers.Where(l => l.Soil == bottomAquifer)
                                           .Select(l => l.TopLevel)
                                           .FirstOrDefault();
                }
                else
                {
                    zLevel = profile1D.Layers.Where(l => l.Soil == bottomAquifer)
                                           .Select(l => l.BottomLevel)
                                           .FirstOrDefault();
                }
            }
            else
            {
                if (topBottom == GeometryTopBottom.Top)
                {
                    zLevel = profile1D.Layers.Where(l => l.Soil == inBetweenAquifer)
                                           .Select(l => l.TopLevel)
                                           .FirstOrDefault();
                }
                else
                {
                    zLevel = profile1D.Layers.Where(l => l.Soil == inBetweenAquifer)
                                           .Select(l => l.BottomLevel)
                                           .FirstOrDefault();
                }
            }

            return zLevel;
        }

        /// <summary>
        /// Makes a two-point flat line spanning the surface line's X range. For example, X 0 to 120
        /// at zLevel -12 gives (0,0,-12) and (120,0,-12). Max and Min throw if the surface line has
        /// no points.
        /// </summary>
        private GeometryPointString CreateGeometryPointString(double zLevel)
        {
            GeometryPointString result = new GeometryPointString();

            var polderwaardFarRight = location.Surfaceline.Geometry.Points.Max(p => p.X);
            var polderwaardFarLeft = location.Surfaceline.Geometry.Points.Min(p => p.X);

            result.Points.Add(new GeometryPoint(polderwaardFarLeft, 0, zLevel));
            result.Points.Add(new GeometryPoint(polderwaardFarRight, 0, zLevel));

            return result;
        }

        /// <summary>
        /// Takes the 1D profile halfway between DikeTopAtPolder and DikeToeAtPolder (both are read
        /// here with no fallback) and picks the requested aquifer layer. It then probes the 2D
        /// profile at the dike top X and the layer's mid-depth; for example, top -10 and bottom -14
        /// give Z -12. It returns the surface of the 2D layer found there.
        /// </summary>
        private GeometrySurface GeometrySurfaceAquifer(bool isBottomAquifer, bool isTopInBetweenAquifer)
        {
            SoilLayer1D refLayer1D = null;

            var soilDecisionPointInnerDike = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            var soilDecisionPointPolder = location.Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            var x = (soilDecisionPointPolder.X + soilDecisionPointInnerDike.X) / 2;

            var selectedProfile1D = location.SoilProfile2D != null ? location.SoilProfile2D.GetSoilProfile1D(x) : location.SoilProfile1D;

            if (selectedProfile1D == null)
            {
                // Reached when the location has neither a 2D profile nor a 1D profile.
                throw new Exception("No soil profile is present.");
            }

            if (isBottomAquifer)
            {
                refLayer1D = selectedProfile1D.BottomAquiferLayer;
            }
            else if (isTopInBetweenAquifer)
            {
                refLayer1D = selectedProfile1D.InBetweenAquiferLayer;
            }
            else
            {
                refLayer1D = selectedProfile1D.BottomLayerOfInBetweenAquiferCluster;
            }

            if (refLayer1D != null)
            {
                var referencePointAquifer = new GeometryPoint();
                referencePointAquifer.X = soilDecisionPointInnerDike.X;
                referencePointAquifer.Z = (refLayer1D.TopLevel + refLayer1D.BottomLevel) / 2;
    
                var layer = profile2D.GetSoilLayer(referencePointAquifer);
                return layer.GeometrySurface;
            }

            return null;
        }

        /// <summary>
        /// Returns before touching the in-between fields when there is no bottom aquifer;
        /// UpdateWaternet then skips every step that reads them.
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
            inBetweenAquifer = inBetweenAquiferLayerTop != null ? inBetweenAquiferLayerTop.Soil : null;
            inBetweenAquiferLayerBottom = currentProfile1D.BottomLayerOfInBetweenAquiferCluster;
        }

        /// <summary>
        /// Return all soils that are not an aquifer
        /// </summary>
        /// <returns>List of soils that are not an aquifer</returns>
        private List<Soil> DetermineAquitards()
        {
            // Duplicate soils are kept; the callers only test whether the list has any element.
            var aquitards = new List<Soil>();

            if (profile2D != null)
            {
                aquitards.AddRange(profile2D.Surfaces.Where(s => !s.IsAquifer).Select(s => s.Soil));
                return aquitards;
            }

            aquitards.AddRange(profile1D.Layers.Where(s => !s.IsAquifer).Select(s => s.Soil));

            return aquitards;
        }

        /// <summary>
        /// Intersects every surface-line segment with every waternet-line segment in the XZ plane,
        /// with Y set to 0. For n and m points this is (n-1)(m-1) tests. It returns null instead of
        /// an empty list when nothing crosses.
        /// </summary>
        private static List<GeometryPoint> DetermineIntersectionPointsBetweenWaternetLineAndSurfaceLine(SurfaceLine2 surfaceLine, WaternetLine waternetLine)
        {
            var surfaceLinePoints = surfaceLine.Geometry.Points;

            var intersectionPoints = new List<GeometryPoint>();

            for (int i = 1; i < surfaceLinePoints.Count; i++)
            {
                var line1 = new Line();
                line1.SetBeginAndEndPoints(
                    new GeometryPoint(surfaceLinePoints[i - 1].X, 0, surfaceLinePoints[i - 1].Z),
                    new GeometryPoint(surfaceLinePoints[i].X, 0, surfaceLinePoints[i].Z));

                for (int j = 1; j < waternetLine.Count; j++)
                {
                    var line2 = new Line();
                    line2.SetBeginAndEndPoints(
                        new GeometryPoint(waternetLine[j - 1].X, 0, waternetLine[j - 1].Z),
                        new GeometryPoint(waternetLine[j].X, 0, waternetLine[j].Z));

                    var intersectionPoint = line1.GetIntersectPointXZ(line2);

                    if (intersectionPoint != null)
                    {
                        intersectionPoints.Add(intersectionPoint);
                    }
                }
            }

            if (intersectionPoints.Count != 0)
            {
                return intersectionPoints;
            }
            return null;
        }

        #endregion
    }
}
