/*
 * Builds automatic search settings for dike slope stability calculations from a surface line with
 * characteristic points, a 2D soil profile and a waternet. Public entry points are CreateGrid,
 * ReplaceSlipPlanes, UpdateBishopGrid, CreateZone and GenerateSpencerSlipPlanes. Depending on the
 * model option and search algorithm, they fill a Bishop grid with tangent lines, a pair of
 * Uplift-Van grids, or two Spencer slip planes (inner and outer) in the model. Most geometry is
 * anchored on the top of the bottom run of aquifer layers found by GetTopPleistoceen, and on
 * 45-degree or fixed-slope lines drawn from characteristic points. The shoulder and ditch checks
 * write the dikeShoulderLeft, dikeShoulderRight and ditchTop fields, so code that reads those
 * fields must call the matching check first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Holds references to the model's surface line, soil profile and waternet, and writes its
    /// results straight into the SlipCircle, SlipPlaneUpliftVan and slip-plane objects it is given.
    /// </summary>
    public class RTOCalculationgrid
    {
        /// <summary>
        /// Shoulder points from the most recent IsInsideShoulderPresent or IsOutsideShoulderPresent
        /// call; which characteristic points they hold depends on which of the two ran last, and
        /// either may be null.
        /// </summary>
        private GeometryPoint dikeShoulderLeft;
        private GeometryPoint dikeShoulderRight;
        /// <summary>
        /// Written by IsDitchPresent as the polder-side ditch top, or null when that point is not
        /// defined.
        /// </summary>
        private GeometryPoint ditchTop;
        /// <summary>
        /// Sampled as 1D profiles by GetTopPleistoceen, and passed to the uplift calculator for the
        /// Uplift-Van right grid.
        /// </summary>
        private SoilProfile2D profile2D;

        private SurfaceLine2 surfaceLine;

        /// <summary>
        /// Only read by SearchXcoordinateOfEndOfUpliftAtPolderSide; it is refreshed from the model
        /// in CreateGrid before any grid is built.
        /// </summary>
        private Waternet waternet;

        #region Constructors

        /// <summary>
        /// Leaves every field null, so SurfaceLine and SetSoilProfile2D must be set before any grid
        /// method is called.
        /// </summary>
        public RTOCalculationgrid() {}

        /// <summary>
        /// Keeps references to the model's own profile, surface line and current waternet rather
        /// than building new ones.
        /// </summary>
        public RTOCalculationgrid(StabilityModel stabilityModel)
        {
            profile2D = stabilityModel.SoilProfile;
            surfaceLine = stabilityModel.SurfaceLine2;
            waternet = stabilityModel.GeotechnicsData.CurrentWaternet;

            // Removes points with a NaN X or Z from the model's surface line itself, so later
            // interpolation on Geometry never meets NaN coordinates.
            RemoveNaNFromSurfaceLinePoints(surfaceLine);
            // Any orientation other than Inwards makes UpdateBishopGrid take the outward
            // (river-side) path.
            InwardStability = stabilityModel.SlipCircle.Orientation == GridOrientation.Inwards;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Chooses between DetermineInwardBishopGrid and DetermineOutwardBishopGrid;
        /// UpdateUpliftGrid sets it to true on this instance.
        /// </summary>
        public bool InwardStability { get; set; }

        public SurfaceLine2 SurfaceLine
        {
            get
            {
                return surfaceLine;
            }
            set
            {
                surfaceLine = value;
            }
        }

        #endregion

        /// <summary>
        /// Needed with the parameterless constructor, because GetTopPleistoceen cannot work without
        /// a profile.
        /// </summary>
        public void SetSoilProfile2D(SoilProfile2D profile)
        {
            profile2D = profile;
        }

        /// <summary>
        /// Places the Bishop grid over the river-side slope: X runs from the river-side toe to the
        /// river-side crest, and Z starts 1 above the crest. For example, with a crest at (30, 8)
        /// and the aquifer top at -10 below the crest midpoint, the height is 8 - (-10) = 18, so Z
        /// spans from 9 to 27. Tangent lines run from 2 above the toe down to the lower of the
        /// aquifer top and the toe. If the profile has no layers at xMid, the grid top and tangent
        /// bottom become NaN, and UpdateBishopGrid then sets their interval counts to 0.
        /// </summary>
        public void DetermineOutwardBishopGrid(SlipCircle slipCircle)
        {
            var rightPoint =
                SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            var leftPoint =
                SurfaceLine.CharacteristicPoints.GetGeometryPoint(
                    CharacteristicPointType.DikeToeAtRiver);
            var bottomInside =
                SurfaceLine.CharacteristicPoints.GetGeometryPoint(
                    CharacteristicPointType.DikeTopAtPolder);

            // Midpoint of the crest, between the polder-side and river-side crest points, where
            // the soil column is sampled.
            var xMid = (bottomInside.X + rightPoint.X)/2;

            slipCircle.SlipCircleGrid.GridXRight = rightPoint.X;
            // Default bottom; it is replaced below when an outside shoulder exists.
            slipCircle.SlipCircleGrid.GridZBottom = rightPoint.Z + 1;

            var heightPleistoceenBelowBottomOutside = 0.0;

            // Also stores ShoulderTopOutside in dikeShoulderLeft, which is read on the next line.
            if (IsOutsideShoulderPresent())
            {
                slipCircle.SlipCircleGrid.GridZBottom = dikeShoulderLeft.Z;
            }

            slipCircle.SlipCircleGrid.GridXLeft = leftPoint.X;

            // Grid height equals the depth from the river-side crest down to the aquifer top; the
            // zero term adds nothing to it.
            var disttopPleistoceenToBottom = rightPoint.Z - GetTopPleistoceen(xMid) + heightPleistoceenBelowBottomOutside;

            slipCircle.SlipCircleGrid.GridZTop = slipCircle.SlipCircleGrid.GridZBottom + disttopPleistoceenToBottom;

            // The tangent line range is set independently of the grid, relative to the river-side
            // toe.
            slipCircle.SlipCircleTangentLine.TangentLineZTop = leftPoint.Z + 2;
            // Math.Min returns NaN when the aquifer top is NaN.
            slipCircle.SlipCircleTangentLine.TangentLineZBottom = Math.Min(GetTopPleistoceen(xMid), leftPoint.Z);
        }

        /// <summary>
        /// Fills the grid bounds first and then derives the interval counts from them. Each count
        /// is the rounded absolute span in metres, so roughly one interval per metre, with a floor
        /// of 2 for the grid and 3 for the tangent lines. A span of 15.4 gives 15 and a span of 1.2
        /// gives 2. A span of 1e-3 or less, or a NaN span, gives 0. Math.Round uses banker's
        /// rounding here, so a span of 2.5 rounds to 2.
        /// </summary>
        public void UpdateBishopGrid(SlipCircle slipCircle)
        {
            if (slipCircle == null)
            {
                throw new ArgumentNullException("slipCircle");
            }

            if (SurfaceLine == null)
            {
                throw new InvalidOperationException(
                    "Grid can not be generated / updated when surface line is not present.");
            }

            if (InwardStability)
            {
                DetermineInwardBishopGrid(slipCircle);
            }
            else
            {
                DetermineOutwardBishopGrid(slipCircle);
            }

            // Reset to 0 first, so a degenerate or NaN width keeps 0 instead of the floor value.
            slipCircle.SlipCircleGrid.XIntervalNumber = 0;
            if (Math.Abs(slipCircle.SlipCircleGrid.GridXLeft - slipCircle.SlipCircleGrid.GridXRight) > 1e-3)
            {
                slipCircle.SlipCircleGrid.XIntervalNumber = (int)Math.Max(
                    Math.Round(
                        Math.Abs(slipCircle.SlipCircleGrid.GridXRight - slipCircle.SlipCircleGrid.GridXLeft)), 2);
            }
            slipCircle.SlipCircleGrid.ZIntervalNumber = 0;
            if (Math.Abs(slipCircle.SlipCircleGrid.GridZTop - slipCircle.SlipCircleGrid.GridZBottom) > 1e-3)
            {
                slipCircle.SlipCircleGrid.ZIntervalNumber = (int)Math.Max(
                    Math.Round(
                        Math.Abs(slipCircle.SlipCircleGrid.GridZTop - slipCircle.SlipCircleGrid.GridZBottom)), 2);
            }
            // Tangent lines use a minimum of 3 instead of the grid's minimum of 2.
            slipCircle.SlipCircleTangentLine.TangentLineNumber = 0;
            if (Math.Abs(slipCircle.SlipCircleTangentLine.TangentLineZTop - slipCircle.SlipCircleTangentLine.TangentLineZBottom) > 1e-3)
            {
                slipCircle.SlipCircleTangentLine.TangentLineNumber = (int)Math.Max(
                    Math.Round(
                        Math.Abs(slipCircle.SlipCircleTangentLine.TangentLineZTop - slipCircle.SlipCircleTangentLine.TangentLineZBottom)), 3);
            }
        }

        /// <summary>
        /// Limits slip-plane entry points in X. The minimum is the river-side toe. The maximum is
        /// the point on the inner slope where the surface reaches the mean height of the
        /// polder-side crest and toe. For example, with a crest Z of 6 and a toe Z of 2, the mean
        /// is 4; if an inside shoulder base lies higher than that, at 4.5, its X is used instead.
        /// </summary>
        public void CreateZone(StabilityModel model)
        {
            // Both limits start as NaN, and stay NaN when the needed characteristic points are
            // missing.
            model.SlipPlaneConstraints.XEntryMin = double.NaN;

            model.SlipPlaneConstraints.XEntryMax = double.NaN;

            if (surfaceLine.IsDefined(CharacteristicPointType.DikeToeAtRiver))
            {
                model.SlipPlaneConstraints.XEntryMin = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).X;
            }
            // The maximum needs both inner-slope points; a shoulder base alone is not enough.
            if (surfaceLine.IsDefined(CharacteristicPointType.DikeTopAtPolder) && surfaceLine.IsDefined(CharacteristicPointType.DikeToeAtPolder))
            {
                var dikeTopAtPolder = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
                var dikeToeAtPolder = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
                var averageHeight = 0.5 * (dikeTopAtPolder.Z + dikeToeAtPolder.Z);
                if (surfaceLine.IsDefined(CharacteristicPointType.ShoulderBaseInside))
                {
                    var shoulderBaseInside = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseInside);
                    if (averageHeight<shoulderBaseInside.Z)
                    {
                        model.SlipPlaneConstraints.XEntryMax = shoulderBaseInside.X;
                    }
                    else
                    {
                        // May stay NaN if no surface segment between the two X values crosses the
                        // mean height.
                        model.SlipPlaneConstraints.XEntryMax = FindXAtSurface(dikeTopAtPolder.X, dikeToeAtPolder.X, averageHeight);
                    }
                    
                }
                else
                {
                    model.SlipPlaneConstraints.XEntryMax = FindXAtSurface(dikeTopAtPolder.X, dikeToeAtPolder.X, averageHeight);
                }
            }
           
        }

        /// <summary>
        /// Creates an initial grid and tangent line, or the two Spencer slip planes,
        /// when automatic generation is switched on for the selected model.
        /// </summary>
        /// <param name="model">The stability model for which the grid is to be generated</param>
        public void CreateGrid(StabilityModel model)
        {
            // A profile without surfaces gives nothing to build on, so the model is left
            // unchanged.
            if (!model.SoilProfile.Surfaces.Any())
            {
                return;
            }
            // Only the auto flag that belongs to the chosen model option can trigger regeneration;
            // other options leave it false.
            var regenerateSlipPlanes = false;
            switch (model.ModelOption)
            {
                case ModelOptions.Bishop:
                case ModelOptions.UpliftVan:
                    regenerateSlipPlanes = model.SlipCircle.Auto;
                    break;
                case ModelOptions.Spencer:
                    regenerateSlipPlanes = model.AutoGenerateGeneticSpencer;
                    break;
            }
            if (regenerateSlipPlanes)
            {
                waternet = model.GeotechnicsData.CurrentWaternet;

                if (StabilityModelHasLayers(model))
                {
                    // For the optimising searches, only Spencer gets generated planes; Bishop and
                    // Uplift-Van models return unchanged.
                    if (model.SearchAlgorithm == SearchAlgorithm.Genetic ||
                        model.SearchAlgorithm == SearchAlgorithm.LevenbergMarquardt ||
                        model.SearchAlgorithm == SearchAlgorithm.GeneticAndLevenbergMarquardt)
                    {
                        if (model.ModelOption != ModelOptions.Spencer)
                        {
                            return;
                        }
                        UpdateSpencerGA(model);
                        return;
                    }

                    // Any search algorithm not listed here and not Grid falls through, and nothing
                    // is generated.
                    if (model.SearchAlgorithm == SearchAlgorithm.Grid)
                    {
                        switch (model.ModelOption)
                        {
                            case ModelOptions.Bishop:
                                UpdateBishopGrid(model.SlipCircle);
                                break;
                            case ModelOptions.UpliftVan:
                                UpdateUpliftGrid(model.SlipPlaneUpliftVan);
                                break;
                            case ModelOptions.Spencer:
                                UpdateSpencerGA(model);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates the inward Spencer slip planes, high or low as set in the model.
        /// </summary>
        /// <param name="model">The model</param>
        public void GenerateSpencerSlipPlanes(StabilityModel model)
        {
            if (model.IsHighSlipPlanes)
            {
                CreateInwardSpencerPlanesHigh(model);
            }
            else
            {
                CreateInwardSpencerPlanesLow(model);
            }
        }

        /// <summary>
        /// Accepts any object and silently ignores targets that are not a StabilityModel.
        /// </summary>
        public void ReplaceSlipPlanesObject(object target)
        {
            if (target is StabilityModel)
            {
                ReplaceSlipPlanes(target as StabilityModel);
            }
        }

        /// <summary>
        /// Rebuilds the model's slip planes inside a single change bracket. The list is first reset
        /// to one named empty plane, then regenerated on a fresh instance of this class built from
        /// the model. Event publishing is off during regeneration, so observers see one
        /// BeforeChange and one AfterChange notice. When regeneration throws, the list is reset
        /// again, and a warning is logged once per distinct text, but only when the surface line
        /// has characteristic points and the profile has surfaces.
        /// </summary>
        public void ReplaceSlipPlanes(StabilityModel stabilityModel)
        {
            DataEventPublisher.BeforeChange(this, "SlipPlanes");
            // Resetting before generation means that, when CreateGrid generates nothing, the model
            // keeps exactly one empty plane.
            ResetSlipPlanes(stabilityModel);

            if (stabilityModel.SurfaceLine2 != null)
            {
                Action action = () =>
                {
                    try
                    {
                        // The new instance also strips NaN points from the model's surface line
                        // and takes its own orientation from the model, so this instance's fields
                        // are neither read nor changed.
                        var calculationGrid = new RTOCalculationgrid(stabilityModel);
                        calculationGrid.CreateGrid(stabilityModel);

                        // Every plane, including ones added by CreateSlipPlanes, gets the same
                        // translated name.
                        foreach (var slipPlane in stabilityModel.SlipPlanes)
                        {
                            slipPlane.Name = LocalizationManager.GetTranslatedText(typeof(RTOCalculationgrid), "SlipPlane");
                        }
                    }
                    catch (Exception)
                    {
                        // Drops any half-built planes left by the failed generation.
                        ResetSlipPlanes(stabilityModel);
                        if (stabilityModel.SurfaceLine2.CharacteristicPoints.Any() && stabilityModel.SoilProfile.Surfaces.Any())
                        {
                            var logMessage = new LogMessage(
                                LogMessageType.Warning,
                                this,
                                string.Format(
                                    LocalizationManager.GetTranslatedText(typeof(RTOCalculationgrid),
                                                                          "CannotCreateSlipPlanes")));
                            // Compares message text only, so repeated failures across models add
                            // the warning a single time.
                            if (LogManager.Messages.All(m => m.Message != logMessage.Message))
                            {
                                LogManager.Add(logMessage);
                            }
                        }
                    }
                };
                // The AfterChange call below runs whether or not the action threw, since the
                // action catches its own exceptions.
                DataEventPublisher.InvokeWithoutPublishingEvents(action);
            }
            DataEventPublisher.AfterChange(this, "SlipPlanes");
        }

        #region private methods

        /// <summary>
        /// Finds the top of the bottom run of aquifer layers at x. It starts with the top of the
        /// last layer in the list and walks back toward the first. At the first non-aquifer layer,
        /// it returns the top of the layer just after it. The last layer's own aquifer flag is
        /// never checked. For example, with clay, sand (aquifer) and sand (aquifer), the result is
        /// the top of the middle layer. If every layer before the last is an aquifer, the result is
        /// the top of the last layer. An empty column gives NaN.
        /// </summary>
        private double GetTopPleistoceen(double x)
        {
            var profile1D = profile2D.GetSoilProfile1D(x);
            if (profile1D.Layers.Count <= 0)
            {
                return double.NaN;
            }
            // Fallback used when the loop finds no non-aquifer layer.
            var topPleistoceenHeight = profile1D.Layers[profile1D.LayerCount - 1].TopLevel;
            for (var count = profile1D.LayerCount - 2; count > -1; count--)
            {
                if (!profile1D.Layers[count].IsAquifer)
                {
                    topPleistoceenHeight = profile1D.Layers[count + 1].TopLevel;
                    break;
                }
            }
            return topPleistoceenHeight;
        }

        /// <summary>
        /// Reports an inside shoulder and, as a side effect, stores ShoulderBaseInside in
        /// dikeShoulderLeft and ShoulderTopInside in dikeShoulderRight (null when undefined).
        /// </summary>
        private bool IsInsideShoulderPresent()
        {
            var isSegmentPresent = false;

            dikeShoulderLeft = surfaceLine.IsDefined(CharacteristicPointType.ShoulderBaseInside)
                                   ? surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseInside)
                                   : null;

            dikeShoulderRight = surfaceLine.IsDefined(CharacteristicPointType.ShoulderTopInside)
                                    ? surfaceLine.CharacteristicPoints.GetGeometryPoint(
                                        CharacteristicPointType.ShoulderTopInside)
                                    : null;
            if (dikeShoulderLeft != null && dikeShoulderRight != null)
            {
                // Both points must exist and the base must lie strictly left of the top; equal X
                // counts as no shoulder.
                isSegmentPresent = dikeShoulderLeft.X < dikeShoulderRight.X;
            }

            return isSegmentPresent;
        }

        /// <summary>
        /// Reports a polder-side ditch when both its top and its bottom exist with a usable X. It
        /// stores the top in the ditchTop field; the bottom is checked but not kept.
        /// </summary>
        private bool IsDitchPresent()
        {
            var isSegmentPresent = false;

            ditchTop = surfaceLine.IsDefined(CharacteristicPointType.DitchPolderSide)
                           ? surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchPolderSide)
                           : null;

            var ditchBottom = surfaceLine.IsDefined(CharacteristicPointType.BottomDitchPolderSide)
                                  ? surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchPolderSide)
                                  : null;

            // Only X is checked for NaN; Z values are not tested.
            if (ditchTop != null && ditchBottom != null && !double.IsNaN(ditchTop.X) && !double.IsNaN(ditchBottom.X))
            {
                isSegmentPresent = true;
            }

            return isSegmentPresent;
        }

        /// <summary>
        /// Outward counterpart of IsInsideShoulderPresent: stores ShoulderTopOutside in
        /// dikeShoulderLeft and ShoulderBaseOutside in dikeShoulderRight, and requires top X &lt;
        /// base X.
        /// </summary>
        private bool IsOutsideShoulderPresent()
        {
            var isSegmentPresent = false;

            dikeShoulderLeft = surfaceLine.IsDefined(CharacteristicPointType.ShoulderTopOutside)
                                   ? surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderTopOutside)
                                   : null;
            dikeShoulderRight = surfaceLine.IsDefined(CharacteristicPointType.ShoulderBaseOutside)
                                    ? surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseOutside)
                                    : null;

            if (dikeShoulderLeft != null && dikeShoulderRight != null)
            {
                isSegmentPresent = dikeShoulderLeft.X < dikeShoulderRight.X;
            }

            return isSegmentPresent;
        }

        /// <summary>
        /// Mirror of the outward grid for the polder side: X runs from the polder-side crest to the
        /// polder-side toe, and Z starts 1 above the crest. The height is the depth from that crest
        /// to the aquifer top under the crest midpoint. Tangent lines run from 2 above the polder
        /// toe down to the lower of the aquifer top and the toe.
        /// </summary>
        private void DetermineInwardBishopGrid(SlipCircle slipCircle)
        {
            var leftPoint = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            var rightPoint = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            var topInside = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            var xMid = (leftPoint.X + topInside.X)/2;

            slipCircle.SlipCircleGrid.GridXLeft = leftPoint.X;
            slipCircle.SlipCircleGrid.GridZBottom = leftPoint.Z + 1;

            var heightPleistoceenToTopInside = 0.0;

            // Sets dikeShoulderRight to the inside shoulder top, whose Z then becomes the grid
            // bottom.
            if (IsInsideShoulderPresent())
            {
                slipCircle.SlipCircleGrid.GridZBottom = dikeShoulderRight.Z;
            }

            // The zero term adds nothing; the height is the crest-to-aquifer depth alone.
            var disttopPleistoceenToBottom = leftPoint.Z - GetTopPleistoceen(xMid) + heightPleistoceenToTopInside;

            slipCircle.SlipCircleGrid.GridZTop = slipCircle.SlipCircleGrid.GridZBottom + disttopPleistoceenToBottom;

            slipCircle.SlipCircleGrid.GridXRight = rightPoint.X;

            slipCircle.SlipCircleTangentLine.TangentLineZTop = rightPoint.Z + 2;
            slipCircle.SlipCircleTangentLine.TangentLineZBottom = Math.Min(GetTopPleistoceen(xMid), rightPoint.Z);
        }

        /// <summary>
        /// Builds both Uplift-Van grids. The left grid is an inward Bishop grid with about one X
        /// and Z interval per 1.5 m, at least 2. The right grid starts at the polder toe and is 4 m
        /// high. It ends at the ditch dike-side top when a ditch exists. Otherwise it ends where
        /// the uplift potential returns to 1 or more, or, when that search reaches
        /// SurfaceLevelInside, at most 8 m past the toe. Tangent bounds come from the boundary
        /// heights of the layers.
        /// </summary>
        private void UpdateUpliftGrid(SlipPlaneUpliftVan slipPlaneUpliftVan)
        {
            // Forces the inward branch in UpdateBishopGrid; the flag stays true on this instance
            // afterwards.
            InwardStability = true;
            var slipCircle = new SlipCircle();
            UpdateBishopGrid(slipCircle);
            // The left grid takes the grid object built for the temporary circle; its interval
            // counts are then replaced with ones based on 1.5 m, so a 9 m wide grid gets 6.
            slipPlaneUpliftVan.SlipPlaneLeftGrid = slipCircle.SlipCircleGrid;
            slipPlaneUpliftVan.SlipPlaneLeftGrid.XIntervalNumber = (int)Math.Max(
                Math.Round(
                    Math.Abs(
                        (slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXRight - slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft) /
                        1.5)), 2);
            // Unlike UpdateBishopGrid, there is no 1e-3 guard here, so a zero height still gets
            // the floor of 2.
            slipPlaneUpliftVan.SlipPlaneLeftGrid.ZIntervalNumber = (int)Math.Max(
                Math.Round(
                    Math.Abs(
                        (slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop - slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom) /
                        1.5)), 2);

            var toe = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            var uplift = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside);
            var ditch = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);

            slipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft = toe.X;
            if (IsDitchPresent())
            {
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight = ditch.X;
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom = ditch.Z;
            }
            else
            {
                // Walks from the toe in 0.5 m steps through the uplift potential; returns
                // SurfaceLevelInside X when it finds no point where the potential stays below 1.
                var endUpliftAtPolderSide = SearchXcoordinateOfEndOfUpliftAtPolderSide();

                // When the search ran to SurfaceLevelInside, the grid is capped 8 m past the toe:
                // with the toe at X 40 and SurfaceLevelInside at 60, the right edge becomes 48.
                if (Math.Abs(endUpliftAtPolderSide - uplift.X) < 1e-3)
                {
                    slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight = Math.Min(toe.X + 8, uplift.X);
                }
                else
                {
                    slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight = endUpliftAtPolderSide;
                }
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom = toe.Z;
            }


            // With the top fixed 4 above a finite bottom, the Z interval count below becomes 2.
            slipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop = slipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom + 4;
            slipPlaneUpliftVan.SlipPlaneRightGrid.XIntervalNumber = 0;
            if (Math.Abs(slipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft - slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight) > 1e-3)
            {
                // About one interval per 2 m, with a floor of 2: a grid from X 30 to 38 gets 4.
                slipPlaneUpliftVan.SlipPlaneRightGrid.XIntervalNumber = (int)System.Math.Max(
                    System.Math.Round(
                        (slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight - slipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft)/
                        2), 2);
            }
            slipPlaneUpliftVan.SlipPlaneRightGrid.ZIntervalNumber = 0;
            if (Math.Abs(slipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop - slipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom) > 1e-3)
            {
                slipPlaneUpliftVan.SlipPlaneRightGrid.ZIntervalNumber = 2;
            }

            // Spacing and automatic mode are set before UpdateBoundaries is called, and the
            // tangent Z bounds are then taken from the resulting BoundaryHeights.
            slipPlaneUpliftVan.SlipCircleTangentLine.AutomaticAtBoundaries = true;
            slipPlaneUpliftVan.SlipCircleTangentLine.MaxSpacingBetweenBoundaries = 1.0;
            slipPlaneUpliftVan.SlipPlaneTangentLine.UpdateBoundaries();
            slipPlaneUpliftVan.SlipCircleTangentLine.TangentLineZBottom =
                slipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Max().Height;
            slipPlaneUpliftVan.SlipCircleTangentLine.TangentLineZTop =
                slipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Min().Height;
        }

        /// <summary>
        /// Removes every point with a NaN X or Z from the line; a null line is ignored.
        /// </summary>
        private void RemoveNaNFromSurfaceLinePoints(SurfaceLine2 line)
        {
            if (line != null)
            {
                // Materialised first, so the removals below do not happen while the query is still
                // enumerating Points.
                var nanPoints = line.Geometry.Points.Where(p => double.IsNaN(p.X) || double.IsNaN(p.Z)).ToList();
                foreach (var point in nanPoints)
                {
                    line.Geometry.Points.Remove(point);
                }
            }
        }

        /// <summary>
        /// Returns the X where the surface line first reaches level, within startX and endX. A
        /// segment qualifies only if it starts at or after startX, ends at or before endX, and its
        /// Z range contains level. The X is then taken from Routines2D.LinInpolY, fed with each
        /// point's Z before its X. For example, a segment from (20, 5) to (28, 1) at level 3 gives
        /// X 24. If no segment qualifies, the result is NaN.
        /// </summary>
        private double FindXAtSurface(double startX, double endX, double level)
        {
            var X = double.NaN;
            // The start index runs up to Count - 3, so each checked pair is (count, count + 1).
            for (var count = 0; count < surfaceLine.Geometry.Count - 2; count++)
            {
                if (
                    (surfaceLine.Geometry.Points[count].X >= startX) &&
                    (surfaceLine.Geometry.Points[count + 1].X <= endX) &&
                    (Math.Max(surfaceLine.Geometry.Points[count].Z, surfaceLine.Geometry.Points[count + 1].Z) >= level) &&
                    (Math.Min(surfaceLine.Geometry.Points[count].Z, surfaceLine.Geometry.Points[count + 1].Z) <= level)
                    )
                {
                    X = Routines2D.LinInpolY(surfaceLine.Geometry.Points[count].Z, surfaceLine.Geometry.Points[count].X, surfaceLine.Geometry.Points[count + 1].Z, surfaceLine.Geometry.Points[count + 1].X, level);
                    break;
                }
            }
            return X;
        }

        /// <summary>
        /// True when the soil profile has at least one surface; CreateGrid runs the same check at
        /// its start.
        /// </summary>
        private static bool StabilityModelHasLayers(StabilityModel model)
        {
            return model.SoilProfile.Surfaces.Any();
        }

        /// <summary>
        /// Fills the inner plane for low Spencer planes. It runs from p1, halfway down the inner
        /// slope, to p2, 5 m past the polder toe or the ditch top, whichever is nearer. From p1 a
        /// 45-degree line descends to half the aquifer depth below p2. It is then either joined to
        /// a 45-degree rise toward p2, or bent into a flat stretch before p2, depending on where
        /// the lines meet. Example: p1 (20, 4), p2 (35, 0), aquifer top -6 gives depth 6, a meeting
        /// point at (27, -3), five points down to it, then (29.5, -3), (32, -3) and p2.
        /// </summary>
        private void CreateInwardSpencerInnerSlipPlaneLow(GeometryPointString innerSlipPlane)
        {
            innerSlipPlane.Points.Clear();

            var p1 = new GeometryPoint();
            var p2 = new GeometryPoint();
            var dikeTopAtPolder = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            var dikeToeAtPolder = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            var topDitchPoint = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);

            GeometryPoint outsideShoulder;

            // Only the inside check is needed here, because the shoulder base is fetched again on
            // the next line rather than taken from the field.
            if (IsInsideShoulderPresent())
            {
                dikeShoulderLeft = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.ShoulderBaseInside);
                p1.X = 0.5 * (dikeTopAtPolder.X + dikeShoulderLeft.X);
                p1.Z = surfaceLine.Geometry.GetZAtX(p1.X);
            }
            else
            {
                outsideShoulder = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
                p1.X = 0.5 * (dikeTopAtPolder.X + outsideShoulder.X);
                p1.Z = surfaceLine.Geometry.GetZAtX(p1.X);
            }

            innerSlipPlane.Points.Add(p1);

            // The ditch only caps p2; without one, p2 is always 5 m beyond the toe.
            if (IsDitchPresent())
            {
                p2.X = Math.Min(dikeToeAtPolder.X + 5, topDitchPoint.X);
                p2.Z = surfaceLine.Geometry.GetZAtX(p2.X);
            }
            else
            {
                p2.X = dikeToeAtPolder.X + 5;
                p2.Z = surfaceLine.Geometry.GetZAtX(p2.X);
            }


            // Depth from the surface at p2 down to the aquifer top; NaN if no layers exist at
            // p2.X.
            var distanceTopPleistoceenToBottom = p2.Z - GetTopPleistoceen(p2.X);
            // True when the 45-degree line from p1 reaches the target level only beyond p2; the
            // meeting X is then set to the midpoint of p1 and p2.
            bool b1 = p1.X + p1.Z - (p2.Z - distanceTopPleistoceenToBottom/2) > p2.X;

            var pointWhereBoundariesMeet = new GeometryPoint();
            if (b1)
            {
                pointWhereBoundariesMeet.X = (p1.X + p2.X)/2;
            }
            else
            {
                pointWhereBoundariesMeet.X = p1.X + p1.Z - (p2.Z - distanceTopPleistoceenToBottom/2);
            }

            // The meeting level is half the aquifer depth below p2, whichever X was chosen.
            pointWhereBoundariesMeet.Z = p2.Z - distanceTopPleistoceenToBottom/2;

            // Chooses the shape: if the meeting point lies left of p2.X minus half the depth, the
            // plane gets a straight descent plus a flat bottom. Otherwise two 45-degree lines meet
            // at pPoint.
            var b2 = pointWhereBoundariesMeet.X > p2.X - distanceTopPleistoceenToBottom/2;
            if (!b2)
            {
                double dx1 = pointWhereBoundariesMeet.X - p1.X;
                var dz1 = p1.Z - pointWhereBoundariesMeet.Z;

                for (int count = 1; count < 6; count++)
                {
                    var pointOnStraightLine = new GeometryPoint();
                    pointOnStraightLine.X = p1.X + count*dx1/5;
                    pointOnStraightLine.Z = p1.Z - count*dz1/5;
                    innerSlipPlane.Points.Add(pointOnStraightLine);
                }
                var pointOnCircle = new GeometryPoint();
                // With no depth (or an aquifer top at the surface), the last point is a third of
                // the way back from p2 toward the meeting point, level with p2.
                if (distanceTopPleistoceenToBottom < 1e-9)
                {
                    pointOnCircle.X = p2.X - (p2.X - pointWhereBoundariesMeet.X)/3;
                    pointOnCircle.Z = p2.Z;
                }
                else
                {
                    pointOnCircle.X = p2.X - distanceTopPleistoceenToBottom/2;
                    pointOnCircle.Z = p2.Z - distanceTopPleistoceenToBottom/2;
                }

                var pointToObtainSlope = new GeometryPoint();
                // p1.X + dx1 equals the meeting point's X, so this point sits midway between the
                // meeting point and pointOnCircle, at the bottom level.
                pointToObtainSlope.X = (p1.X + dx1 + pointOnCircle.X)/2;
                pointToObtainSlope.Z = pointOnCircle.Z;
                innerSlipPlane.Points.Add(pointToObtainSlope);
                innerSlipPlane.Points.Add(pointOnCircle);
            }
            else
            {
                // Intersection of a 45-degree line down from p1 and a 45-degree line down-left
                // from p2: X = (p1.X + p1.Z + p2.X - p2.Z) / 2.
                var pPoint = new GeometryPoint();
                pPoint.X = (p1.Z + p1.X - p2.Z + p2.X)/2;
                pPoint.Z = p2.Z - (p2.X - pPoint.X);

                var pointOnSlopeTop = new GeometryPoint();
                pointOnSlopeTop.X = (p2.X + pPoint.X)/2;
                pointOnSlopeTop.Z = (p2.Z + pPoint.Z)/2;
                double dx1 = pPoint.X - p1.X;

                for (int count = 1; count < 7; count++)
                {
                    var pointOnHighSlope = new GeometryPoint();
                    pointOnHighSlope.X = p1.X + count*dx1/6;
                    pointOnHighSlope.Z = p1.Z - count*dx1/6;
                    innerSlipPlane.Points.Add(pointOnHighSlope);
                }
                innerSlipPlane.Points.Add(pointOnSlopeTop);
            }

            // p2 closes the plane in both branches.
            innerSlipPlane.Points.Add(p2);

            // Pulls any point lying above the surface back to just below it before listeners are
            // told about the change.
            innerSlipPlane = EnsureThatPointsOfTheSlipPlaneAreNotAboveSurfaceLine(innerSlipPlane);

            DataEventPublisher.DataListModified(innerSlipPlane.Points);
        }

        /// <summary>
        /// Fills the inner plane for high Spencer planes. It starts on the inner slope at a third
        /// of the dike height above the polder toe and ends at the toe. Between them it descends in
        /// six equal steps to a lowest point, then passes a point halfway to the toe. For example,
        /// with a crest Z of 6 and toe (30, 0), p2 is at Z 2; if that surface point is at X 26, the
        /// 45-degree end lies at X 28.
        /// </summary>
        private void CreateInwardSpencerInnerSlipPlaneHigh(GeometryPointString innerSlipPlane)
        {
            innerSlipPlane.Points.Clear();

            var p1 = new GeometryPoint();
            var p2 = new GeometryPoint();
            var dikeTopAtPolder = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            var dikeToeAtPolder = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            var dikeTopAtRiver = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            // A third of the inner slope height, from polder toe to polder-side crest.
            var dDHeight = (dikeTopAtPolder.Z - dikeToeAtPolder.Z) / 3;

            p1.X = dikeToeAtPolder.X;
            p1.Z = dikeToeAtPolder.Z;
            p2.Z = p1.Z + dDHeight;
            // GetXAtZ receives the river-side crest X along with the target Z.
            p2.X = surfaceLine.Geometry.GetXAtZ(p2.Z, dikeTopAtRiver.X);
            var pEndOfStraightLine = new GeometryPoint();
            // End of a 45-degree line down from p2 that drops by the same height p2 lies above the
            // toe.
            pEndOfStraightLine.X = p2.X + (p2.Z - p1.Z);
            pEndOfStraightLine.Z = Math.Min(surfaceLine.Geometry.GetZAtX(pEndOfStraightLine.X), p1.Z);
            innerSlipPlane.Points.Add(p2);

            var pLowestPointOnTopBoundary = new GeometryPoint();
            // If that end passes the toe, the lowest point moves to halfway between p2 and the
            // toe; either way it is kept no higher than the toe.
            if (pEndOfStraightLine.X > p1.X)
            {
                pLowestPointOnTopBoundary.X = (p2.X + p1.X) / 2;
                pLowestPointOnTopBoundary.Z = Math.Min(surfaceLine.Geometry.GetZAtX(pLowestPointOnTopBoundary.X), p1.Z);
            }
            else
            {
                pLowestPointOnTopBoundary = pEndOfStraightLine;
            }

            // Math.Abs makes X always step rightward and Z always step downward, whatever the sign
            // of the differences.
            for (int iCount = 1; iCount < 7; iCount++)
            {
                var pPoint = new GeometryPoint();
                pPoint.X = p2.X + iCount / 6.0 * Math.Abs(pLowestPointOnTopBoundary.X - p2.X);
                pPoint.Z = p2.Z - iCount / 6.0 * Math.Abs(pLowestPointOnTopBoundary.Z - p2.Z);
                innerSlipPlane.Points.Add(pPoint);
            }

            // Halfway point between the lowest point and the toe, kept at or below toe level and
            // on or below the surface.
            var previousPoint = new GeometryPoint();
            previousPoint.X = (pLowestPointOnTopBoundary.X + p1.X)/2;
            previousPoint.Z = Math.Min(surfaceLine.Geometry.GetZAtX(previousPoint.X), p1.Z);
            innerSlipPlane.Points.Add(previousPoint);
            innerSlipPlane.Points.Add(p1);

            innerSlipPlane = EnsureThatPointsOfTheSlipPlaneAreNotAboveSurfaceLine(innerSlipPlane);

            DataEventPublisher.DataListModified(innerSlipPlane.Points);
        }

        /// <summary>
        /// Fills the outer plane for low Spencer planes. An end point, end17a, lies on the polder
        /// side and depends on the depth to the aquifer and on any ditch. A line with the chosen
        /// slope runs from end17a back to the river-side crest X. If that line passes below a
        /// midpoint level, the plane goes down vertically, across a flat stretch at that level, and
        /// up to end17a. Otherwise it goes down vertically to the sloped line and along it to
        /// end17a. A first point on the river slope is added when an oblique line crosses it.
        /// </summary>
        private void CreateInwardSpencerOuterSlipPlaneLow(GeometryPointString outerSlipPlane)
        {
            outerSlipPlane.Points.Clear();
            var isDitchPresent = IsDitchPresent();
            var toeOfExitPoint = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            var toe = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            var svp = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchDikeSide);
            var bottomDitchDikeSide = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchDikeSide);
            var ditchBottom = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchPolderSide);
            var ditchTop = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DitchPolderSide);
            var uplift = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside);

            var endOuterBoundary1 = new GeometryPoint();
            // Ditch depth: mean of the two ditch tops minus mean of the two ditch bottoms; stays 0
            // without a ditch.
            var heightDifference = 0.0;
            if (isDitchPresent)
            {
                endOuterBoundary1.X = Math.Min(toe.X + 5, svp.X);
                endOuterBoundary1.Z = surfaceLine.Geometry.GetZAtX(endOuterBoundary1.X);
                heightDifference = (svp.Z + ditchTop.Z)/2 - (bottomDitchDikeSide.Z + ditchBottom.Z)/2;
            }
            else
            {
                endOuterBoundary1.X = toe.X + 5;
                endOuterBoundary1.Z = surfaceLine.Geometry.GetZAtX(endOuterBoundary1.X);
            }

            // Depth from the surface 5 m past the toe down to the aquifer top there.
            var distanceTopPleistoceenToBottom = endOuterBoundary1.Z - GetTopPleistoceen(endOuterBoundary1.X);

            // Shallow aquifers (depth under 2) put the circle level 5 below the toe; deeper ones
            // put it 1 below the aquifer top.
            double levelCircleMidpoint;
            if (distanceTopPleistoceenToBottom < 2.0)
            {
                levelCircleMidpoint = toe.Z - 5.0;
            }
            else
            {
                levelCircleMidpoint = GetTopPleistoceen(endOuterBoundary1.X) - 1.0;
            }

            // Depth under 2 gives end17a 32.5 m past the toe; otherwise 5.5 times (depth + 1) past
            // it, e.g. 5.5 * 9 = 49.5 for depth 8. Both are capped 0.01 before SurfaceLevelInside.
            // With a ditch and a depth-to-ditch-depth ratio of at most 5, end17a is the ditch
            // bottom.
            var end17a = new GeometryPoint();
            if (distanceTopPleistoceenToBottom < 2.0)
            {
                end17a.X = Math.Min(toe.X + 32.5, uplift.X - 0.01);
                end17a.Z = surfaceLine.Geometry.GetZAtX(end17a.X);
            }
            else if (!isDitchPresent || (isDitchPresent && (distanceTopPleistoceenToBottom/heightDifference) > 5))
            {
                end17a.X = Math.Min(toe.X + 5.5*(distanceTopPleistoceenToBottom + 1.0), uplift.X - 0.01);
                end17a.Z = surfaceLine.Geometry.GetZAtX(end17a.X);
            }
            else
            {
                end17a.X = ditchBottom.X;
                end17a.Z = ditchBottom.Z;
            }
            double slope;

            // Without a ditch and with depth 2 or more, heightDifference is 0, so depth / 0 is
            // positive infinity, which is not below 5, and the slope is 2.5.
            if (distanceTopPleistoceenToBottom < 2.0)
            {
                slope = 2.5;
            }
            else if ((distanceTopPleistoceenToBottom/heightDifference) < 5)
            {
                slope = 1;
            }
            else
            {
                slope = 2.5;
            }


            // Height of the sloped line at the river-side crest X: end17a.Z minus the horizontal
            // run divided by slope. For example, end17a at (89.5, 0), crest X 20 and slope 2.5
            // give 0 - 69.5 / 2.5 = -27.8.
            var toeOfExitInnerCircle = new GeometryPoint();
            toeOfExitInnerCircle.X = toeOfExitPoint.X;
            toeOfExitInnerCircle.Z = end17a.Z - (end17a.X - toeOfExitPoint.X)/slope;

            // True when the sloped line stays at or above the circle level at the crest X, so the
            // plane can follow that line instead of a flat stretch.
            var decideBoundary = toeOfExitInnerCircle.Z >= levelCircleMidpoint;

            double heightToeToTopOfCircle;
            if (!decideBoundary)
            {
                heightToeToTopOfCircle = toeOfExitPoint.Z - levelCircleMidpoint;
            }
            else
            {
                heightToeToTopOfCircle = toeOfExitPoint.Z - toeOfExitInnerCircle.Z;
            }

            // The vertical part is divided into quarters: a crest Z of 6 and a circle level of -9
            // give a height of 15 and steps of 3.75.
            var intervalHeight = heightToeToTopOfCircle/4;

            var toeOfExitHighCircle = new GeometryPoint();
            toeOfExitHighCircle.X = toeOfExitPoint.X; //high slope
            toeOfExitHighCircle.Z = toeOfExitPoint.Z - intervalHeight;

            // Walks up and to the left at 45 degrees in interval steps until past the highest
            // surface point, so the oblique line spans the whole river slope.
            var previousPoint = new GeometryPoint();
            previousPoint.X = toeOfExitHighCircle.X;
            previousPoint.Z = toeOfExitHighCircle.Z;
            while (previousPoint.Z <= surfaceLine.Geometry.GetMaxZ())
            {
                previousPoint.X += -1*intervalHeight;
                previousPoint.Z += intervalHeight;
            }
            var obliqueLine = new Line(toeOfExitHighCircle, previousPoint);
            // The result is null when no river-side slope segment crosses the oblique line, and
            // then no first point is added.
            var pointSurfAtRiverAndObliqueLine = DetermineIntersectionBetweenDikeSlopeAtRiverAndAnObliqueLine(surfaceLine,
                                                                                                               obliqueLine);
            if (pointSurfAtRiverAndObliqueLine != null)
            {
                outerSlipPlane.Points.Add(pointSurfAtRiverAndObliqueLine);
            }

            // Flat-bottom case: three vertical points, then point3 between the lowest vertical
            // point and point2, then point2 and point4 at a third and two thirds of the run to
            // point18a, then point18a and end17a.
            if (!decideBoundary)
            {
                for (int count = 1; count < 4; count++)
                {
                    var pointVerticalLine = new GeometryPoint();
                    pointVerticalLine.X = toeOfExitPoint.X;
                    pointVerticalLine.Z = toeOfExitPoint.Z - count*intervalHeight;
                    outerSlipPlane.Points.Add(pointVerticalLine);
                }

                // point18a lies on the sloped line through end17a, at the circle level.
                var point18a = new GeometryPoint();
                point18a.Z = levelCircleMidpoint;
                point18a.X = end17a.X - slope*(end17a.Z - point18a.Z);
                var point2 = new GeometryPoint();
                var XUpperStraightLine = point18a.X - toeOfExitPoint.X;
                var XPartStraightLine = XUpperStraightLine/3;
                point2.X = toeOfExitPoint.X + XPartStraightLine;
                point2.Z = point18a.Z;

                var point3 = new GeometryPoint();
                point3.X = (point2.X + toeOfExitPoint.X)/2;
                // Midway between point2 and the third vertical point, which lies 3 intervals below
                // the crest.
                point3.Z = (point2.Z + toeOfExitPoint.Z - 3*intervalHeight)/2;
                var point4 = new GeometryPoint();
                point4.X = point2.X + XPartStraightLine;
                point4.Z = point18a.Z;
                outerSlipPlane.Points.Add(point3);
                outerSlipPlane.Points.Add(point2);
                outerSlipPlane.Points.Add(point4);
                outerSlipPlane.Points.Add(point18a);
                outerSlipPlane.Points.Add(end17a);
            }
            else
            {
                // Sloped-line case: four vertical points end exactly at the line, then four points
                // step along it to end17a.
                for (int count = 1; count < 5; count++)
                {
                    var pointVerticalLine = new GeometryPoint();
                    pointVerticalLine.X = toeOfExitPoint.X;
                    pointVerticalLine.Z = toeOfExitPoint.Z - count*(toeOfExitPoint.Z - toeOfExitInnerCircle.Z)/4;
                    outerSlipPlane.Points.Add(pointVerticalLine);
                }
                for (int count = 1; count < 5; count++)
                {
                    var pointFithHigh = new GeometryPoint();
                    pointFithHigh.X = toeOfExitInnerCircle.X + count*(end17a.X - toeOfExitInnerCircle.X)/4;
                    pointFithHigh.Z = toeOfExitInnerCircle.Z + count*(end17a.Z - toeOfExitInnerCircle.Z)/4;
                    outerSlipPlane.Points.Add(pointFithHigh);
                }
            }

            outerSlipPlane = EnsureThatPointsOfTheSlipPlaneAreNotAboveSurfaceLine(outerSlipPlane);

            DataEventPublisher.DataListModified(outerSlipPlane.Points);
        }

        /// <summary>
        /// Fills the outer plane for high Spencer planes. It starts at the river-side crest point,
        /// with a low level two thirds of the aquifer depth below the polder toe. A 45-degree line
        /// runs from a polder point back to the crest X. If it falls below the low level, the plane
        /// drops vertically, runs flat at the low level, and rises to the polder point. Otherwise
        /// it drops to that line and climbs it at 45 degrees.
        /// </summary>
        private void CreateInwardSpencerOuterSlipPlaneHigh(GeometryPointString outerSlipPlane)
        {
            outerSlipPlane.Points.Clear();
            var outsideSlopeToeDike = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            var toe = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder);
            var ditchBottom = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchPolderSide);
            var innerBerm = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.BottomDitchDikeSide);
            var uplift = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside);
            var polderLevel = new GeometryPoint();
            bool isDitchPresent = IsDitchPresent();

            // Depth from the toe to the aquifer top; when that is zero or negative, the profile's
            // bottom is used instead.
            var heightVerticalLine = toe.Z - GetTopPleistoceen(toe.X);
            if (heightVerticalLine < 1e-9)
            {
                heightVerticalLine = toe.Z - profile2D.Geometry.Bottom;
            }
            double lowPolderLevelY;

            // With a ditch, the inner berm (BottomDitchDikeSide) is taken when two thirds down
            // from the toe lies above either ditch bottom; otherwise the polder-side ditch bottom
            // is used with the two-thirds level.
            if (isDitchPresent)
            {
                if (toe.Z - (2*heightVerticalLine)/3 > innerBerm.Z || toe.Z - (2*heightVerticalLine)/3 > ditchBottom.Z)
                {
                    polderLevel = innerBerm;
                    lowPolderLevelY = innerBerm.Z;
                }
                else
                {
                    polderLevel = ditchBottom;
                    lowPolderLevelY = toe.Z - (2*heightVerticalLine)/3;
                }
            }
            else
            {
                // Without a ditch, the polder point is 20 m past the toe, capped 0.01 before
                // SurfaceLevelInside, and the low level is the lower of its surface height and the
                // two-thirds level. Example: toe (40, 0), aquifer top -6, surface -0.5 at X 60
                // give a low level of min(-0.5, -4) = -4.
                polderLevel.X = Math.Min(toe.X + 20, uplift.X - 0.01);
                polderLevel.Z = surfaceLine.Geometry.GetZAtX(polderLevel.X);
                lowPolderLevelY = Math.Min(polderLevel.Z, toe.Z - (2*heightVerticalLine)/3);
            }

            // Quarter steps of the height from the crest point down to the low level: (6 - (-4)) /
            // 4 = 2.5 in the example above.
            var heightFromTopToLowPolderLevel = outsideSlopeToeDike.Z - lowPolderLevelY;
            var height = heightFromTopToLowPolderLevel/4;

            outerSlipPlane.Points.Add(outsideSlopeToeDike);

            // Only Z is computed: the 45-degree line from the polder point, lowered by its
            // horizontal distance to the crest X. In the example it is -0.5 - 40 = -40.5, below
            // -4, so the flat branch is taken.
            var vertex1 = new GeometryPoint();
            vertex1.Z = polderLevel.Z - (polderLevel.X - outsideSlopeToeDike.X);
            bool decisionBoundary = vertex1.Z >= lowPolderLevelY;

            if (!decisionBoundary)
            {
                for (int j = 1; j < 4; j++)
                {
                    var pVerticalLine = new GeometryPoint();
                    pVerticalLine.X = outsideSlopeToeDike.X;
                    pVerticalLine.Z = outsideSlopeToeDike.Z - j * height;
                    outerSlipPlane.Points.Add(pVerticalLine);
                }

                // vertex2 sits where a 45-degree line from the polder point reaches the low level:
                // 60 - 3.5 = 56.5 in the example. When the polder point already lies at that
                // level, vertex2 is a quarter of the span back from it instead.
                var vertex2 = new GeometryPoint();
                if (Math.Abs(polderLevel.Z - lowPolderLevelY) < 1e-3)
                {
                    vertex2.X = polderLevel.X - (polderLevel.X - outsideSlopeToeDike.X)/4;
                }
                else
                {
                    vertex2.X = polderLevel.X - (polderLevel.Z - lowPolderLevelY);
                }
                vertex2.Z = lowPolderLevelY;

                var pHorizontalLine1 = new GeometryPoint();
                var XHorizontalLine = vertex2.X - outsideSlopeToeDike.X;
                var XDistanceHorizontalLine = XHorizontalLine/3;
                pHorizontalLine1.X = outsideSlopeToeDike.X + XDistanceHorizontalLine;
                pHorizontalLine1.Z = lowPolderLevelY;

                // Transition point between the vertical drop and the flat stretch: half a third of
                // the span past the crest X and half a step above the low level.
                var pHorizontalLine2 = new GeometryPoint();
                pHorizontalLine2.X = outsideSlopeToeDike.X + (XDistanceHorizontalLine/2);
                pHorizontalLine2.Z = lowPolderLevelY + height/2;

                var pHorizontalLine3 = new GeometryPoint();
                pHorizontalLine3.X = pHorizontalLine1.X + XDistanceHorizontalLine;
                pHorizontalLine3.Z = lowPolderLevelY;

                outerSlipPlane.Points.Add(pHorizontalLine2);
                outerSlipPlane.Points.Add(pHorizontalLine1);
                outerSlipPlane.Points.Add(pHorizontalLine3);
                outerSlipPlane.Points.Add(vertex2);
                outerSlipPlane.Points.Add(polderLevel);
            }
            else
            {
                for (int count = 1; count < 5; count++)
                {
                    var pVerticalLine = new GeometryPoint();
                    pVerticalLine.X = outsideSlopeToeDike.X;
                    pVerticalLine.Z = outsideSlopeToeDike.Z - count*(outsideSlopeToeDike.Z - vertex1.Z)/4;
                    outerSlipPlane.Points.Add(pVerticalLine);
                }

                // Quarter of the height from vertex1 up to the polder point; the same value is
                // used for the X and Z steps, so the points climb at 45 degrees.
                var heightBetweenPolderLevelandStraightLine = (polderLevel.Z - vertex1.Z)/4;
                for (int count = 1; count < 5; count++)
                {
                    var pStraightLine2 = new GeometryPoint();
                    pStraightLine2.X = outsideSlopeToeDike.X + (count*heightBetweenPolderLevelandStraightLine);
                    pStraightLine2.Z = vertex1.Z + (count*heightBetweenPolderLevelandStraightLine);
                    outerSlipPlane.Points.Add(pStraightLine2);
                }
            }

            outerSlipPlane = EnsureThatPointsOfTheSlipPlaneAreNotAboveSurfaceLine(outerSlipPlane);

            DataEventPublisher.DataListModified(outerSlipPlane.Points);
        }

        /// <summary>
        /// Moves each point lying more than 1e-3 above the surface line to 0.1 below it. A point at
        /// 3.05 over a surface at 3.0 becomes 2.9, while one at 3.0005 stays. Points are changed in
        /// place, and the same object is returned.
        /// </summary>
        private GeometryPointString EnsureThatPointsOfTheSlipPlaneAreNotAboveSurfaceLine(GeometryPointString slipPlane)
        {
            foreach (var p in slipPlane.Points)
            {
                var y = surfaceLine.Geometry.GetZAtX(p.X);
                if (p.Z - y > 1e-3)
                {
                    p.Z = y - 0.1;
                }
            }
            return slipPlane;
        }

        /// <summary>
        /// Builds the Spencer planes only when a soil column with layers exists under the crest
        /// midpoint; otherwise the model's slip planes are left as they are.
        /// </summary>
        private void UpdateSpencerGA(StabilityModel model)
        {
            var dikeTopAtRiver = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
            var dikeTopAtPolder = SurfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);
            var xMid = (dikeTopAtPolder.X + dikeTopAtRiver.X) / 2.0;
            var heightPleistoceenBelowMidpoint = GetTopPleistoceen(xMid);
            if (!double.IsNaN(heightPleistoceenBelowMidpoint))
            {
                if (model.IsHighSlipPlanes)
                {
                    CreateInwardSpencerPlanesHigh(model);
                }
                else
                {
                    CreateInwardSpencerPlanesLow(model);
                }
            }
        }

        /// <summary>
        /// Inner plane at index 0 and outer plane at index 1, so at least two planes must exist
        /// first.
        /// </summary>
        private void CreateInwardSpencerPlanesHigh(StabilityModel model)
        {
            CreateSlipPlanes(model);
            CreateInwardSpencerInnerSlipPlaneHigh(model.SlipPlanes[0]);
            CreateInwardSpencerOuterSlipPlaneHigh(model.SlipPlanes[1]);
        }

        /// <summary>
        /// Adds empty planes until there are two; any planes beyond two are left untouched.
        /// </summary>
        private void CreateSlipPlanes(StabilityModel model)
        {
            while (model.SlipPlanes.Count < 2)
            {
                model.CreateSlipPlane(new List<GeometryPoint>(), true);
            }
        }

        /// <summary>
        /// Same layout as the high variant: index 0 inner, index 1 outer.
        /// </summary>
        private void CreateInwardSpencerPlanesLow(StabilityModel model)
        {
            CreateSlipPlanes(model);
            CreateInwardSpencerInnerSlipPlaneLow(model.SlipPlanes[0]);
            CreateInwardSpencerOuterSlipPlaneLow(model.SlipPlanes[1]);
        }

        /// <summary>
        /// Finds where the oblique line first crosses the river slope, between SurfaceLevelOutside
        /// and the river-side crest. Segments are tried in sorted point order, and the first
        /// intersection is returned as a new XZ point. The result is null when no segment crosses.
        /// </summary>
        private static GeometryPoint DetermineIntersectionBetweenDikeSlopeAtRiverAndAnObliqueLine(
            SurfaceLine2 surfaceLine, Line obliqueLine)
        {
            // Keeps surface points whose X lies within the two characteristic X values, inclusive.
            var pointsSlopeAtRiver = new List<GeometryPoint>(surfaceLine.Geometry.Points.Where(
                point => point.X >= surfaceLine.CharacteristicPoints.GetGeometryPoint(
                                        CharacteristicPointType.SurfaceLevelOutside).X &&
                         point.X <= surfaceLine.CharacteristicPoints.GetGeometryPoint(
                                        CharacteristicPointType.DikeTopAtRiver).X));

            // The two end points are added explicitly so the slope is bounded even when they are
            // not among the filtered points.
            pointsSlopeAtRiver.Insert(0, surfaceLine.CharacteristicPoints.GetGeometryPoint(
                                        CharacteristicPointType.SurfaceLevelOutside));
            pointsSlopeAtRiver.Add(surfaceLine.CharacteristicPoints.GetGeometryPoint(
                                        CharacteristicPointType.DikeTopAtRiver));
            // Relies on GeometryPoint's own ordering to put the points in sequence before building
            // segments.
            pointsSlopeAtRiver.Sort();
            for (int count = 1; count < pointsSlopeAtRiver.Count; count++)
            {
                var line = new Line();
                // Segments are rebuilt in the XZ plane with Y 0, so the intersection ignores any Y
                // of the surface points.
                line.SetBeginAndEndPoints(
                    new GeometryPoint(pointsSlopeAtRiver[count - 1].X, 0, pointsSlopeAtRiver[count - 1].Z),
                    new GeometryPoint(pointsSlopeAtRiver[count].X, 0, pointsSlopeAtRiver[count].Z));
                var pointSurfAtRiverAndObliqueLine = line.GetIntersectPointXZ(obliqueLine);
                if (pointSurfAtRiverAndObliqueLine != null)
                {
                    return GeometryPoint.CreateNewXZPoint(pointSurfAtRiverAndObliqueLine.X,
                                                          pointSurfAtRiverAndObliqueLine.Z);
                }
            }
            return null;
        }

        /// <summary>
        /// Leaves exactly one empty plane with the translated name; the Spencer builders later add
        /// a second one.
        /// </summary>
        private void ResetSlipPlanes(StabilityModel stabilityModel)
        {
            stabilityModel.SlipPlanes.Clear();
            stabilityModel.SlipPlanes.Add(new SlipPlane
            {
                Name =
                    LocalizationManager.GetTranslatedText(
                        typeof(RTOCalculationgrid),
                        "SlipPlane")
            });
        }

        /// <summary>
        /// Steps from the polder toe in 0.5 m increments toward SurfaceLevelInside, using the
        /// uplift potential at the top of the highest aquifer. It first looks for a point where the
        /// potential drops below 1, then continues until it rises to 1 or more again. For example,
        /// with the toe at 40, potentials under 1 from 41.5 to 44 and 1 or more at 44.5 give 44.5.
        /// </summary>
        private double SearchXcoordinateOfEndOfUpliftAtPolderSide()
        {
            var x = surfaceLine.CharacteristicPoints.GetGeometryPoint(
                    CharacteristicPointType.DikeToeAtPolder).X;

            var point = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside);
            var upliftEnd = point.X;

            // True while the last sampled potential was below 1.0.
            var isUpliftSafe = false;

            var upliftCalculator = new UpliftCalculator();
            upliftCalculator.SoilProfile2D = profile2D;
            upliftCalculator.Waternet = waternet;

            // Stops at the first step with potential below 1, or before passing
            // SurfaceLevelInside.
            while (!isUpliftSafe && (x + 0.5) < upliftEnd)
            {
                x += 0.5;
                var upliftAtXX = upliftCalculator.DetermineUpliftPotentialAtXAtTopOfHighestAquiferFromA2DProfile(x);
                isUpliftSafe = upliftAtXX < 1.0;
            }

            // No step had a potential below 1, so the whole stretch up to SurfaceLevelInside is
            // returned.
            if (!isUpliftSafe)
            {
                return upliftEnd;
            }

            // Continues while the potential stays below 1; running into SurfaceLevelInside leaves
            // x at the last step taken.
            while (isUpliftSafe && (x + 0.5) < upliftEnd)
            {
                x += 0.5;
                var upliftAtXX = upliftCalculator.DetermineUpliftPotentialAtXAtTopOfHighestAquiferFromA2DProfile(x);
                isUpliftSafe = upliftAtXX < 1.0;
            }

            // x is either the first step where the potential rose back to 1 or more, or the last
            // step before SurfaceLevelInside.
            return x;
        }

        #endregion
    }
}
