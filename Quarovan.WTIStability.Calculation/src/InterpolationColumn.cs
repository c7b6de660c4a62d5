/*
 * Models one vertical strip of a cross-section between XLeft and XRight as a stack of
 * quadrilateral InterpolationArea cells whose corner points carry stresses and pore pressures, so
 * that values anywhere in the strip can be found by linear interpolation. Two help verticals, at
 * one and two thirds of the width, are sampled from the 2D soil profile, waternet, preload surface
 * line and uniform loads, and each sampled value is extrapolated linearly to the strip edges.
 * CreateHelpVerticals sets the help x positions and 1D profiles that AddColumnData and CreateAreas
 * read, and AddColumnData stores the phreatic levels that CreateAreas and the stress fills use.
 * FillPointsWithData then computes, from top to bottom, total stress, waternet pore pressure,
 * excess pore pressure from the temporary load, total pore pressure, effective stress and preload
 * stress at every corner, while XIsInColumn sets the horizontal factor that RetrieveColumnData,
 * GetArea and DetermineAreaNumber interpolate with.
 */
using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.WaternetCreator;

using Quarovan.Standard.Language;

using Quarovan.Mathematics;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Holds the areas of one column ordered from top to bottom as CreateAreas builds them; most
    /// state is written by one method and read by later ones, so the methods depend on each other's
    /// results.
    /// </summary>
    public class InterpolationColumn
    {
        /// <summary>
        /// X of the left help vertical, one third of the column width rounded to three decimals;
        /// soil, water and preload data are sampled at the two help verticals and then extrapolated
        /// to XLeft and XRight.
        /// </summary>
        double helpLeftX;
        /// <summary>
        /// Descending z levels at the left help vertical that bound the areas; CreateAreas builds
        /// this list and may remove entries so that it matches the right list.
        /// </summary>
        private List<double> helpLeftpoints;
        /// <summary>
        /// Water pressure on the surface at the left help vertical when the phreatic level lies
        /// above the top layer; it is only written when that holds, so otherwise it keeps its
        /// earlier value, zero for a new instance.
        /// </summary>
        private double helpPoreLeft;
        private double helpPoreRight;
        /// <summary>
        /// 1D soil profile at the left help vertical from CreateHelpVerticals; the top level of its
        /// first layer serves as the surface in AddColumnData and CreateAreas.
        /// </summary>
        private SoilProfile1D helpProfileLeft;
        private SoilProfile1D helpProfileRight;
        private double helpRightX;
        private List<double> helpRightpoints;
        /// <summary>
        /// Phreatic level at the right help vertical, set by AddColumnData; CreateAreas adds it as
        /// an area boundary and the stress fills use it to choose between weights above and below
        /// the phreatic level.
        /// </summary>
        private double helpZFreaRight;
        /// <summary>
        /// Areas from top to bottom; each area's bottom points lie at the same z as the next area's
        /// top points, which lets the stress fills carry values down by copying.
        /// </summary>
        private List<InterpolationArea> areas = new List<InterpolationArea>();
        private double helpZFreaLeft;
        /// <summary>
        /// NaN stands for no preload surface line; GetZCoordinates then adds no preconsolidation
        /// level.
        /// </summary>
        private double helpZPreconBounLeft = double.NaN;
        private double helpZPreconBounRight = double.NaN;
        /// <summary>
        /// Last x accepted by XIsInColumn; zCoordinate below holds the last z passed to GetArea.
        /// </summary>
        private double xCoordinate;
        private double zCoordinate;
        /// <summary>
        /// Tolerance in z used by GetArea so that a point on an area boundary still finds an area
        /// despite rounding.
        /// </summary>
        private const double delta = 0.00001;

        #region constants
        /// <summary>
        /// Converts soil angles given in degrees for use with Math.Sin and Math.Cos.
        /// </summary>
        private const double CDegreeToRad = Math.PI / 180;
        private const double CRadToDegree = 180 / Math.PI;
        #endregion

        /// <summary>
        /// Creates a new InterpolationColumn
        /// </summary>
        public InterpolationColumn()
        {
        }

        /// <summary>
        /// Makes a deep copy of the supplied InterpolationColumn
        /// </summary>
        public InterpolationColumn(InterpolationColumn aColumn)
        {
            //areas
            for (int i = 0; i < aColumn.areas.Count; i++)
            {
                // Only the areas are copied, each through the InterpolationArea copy constructor;
                // the x bounds, loads, phreatic data and help-vertical fields of the new column
                // keep their default values.
                InterpolationArea area = new InterpolationArea(aColumn.areas[i]);
                this.areas.Add(area);
            }
        }

        #region Properties

        /// <summary>
        /// Summed permanent uniform load at the left edge; AddColumnData gives left and right the
        /// same value, so the interpolated magnitude is constant across the column.
        /// </summary>
        public double TopLoadPermLeft { get; set; }

        public double TopLoadPermRight { get; set; }

        public double TopLoadTempLeft { get; set; }

        public double TopLoadTempRight { get; set; }

        /// <summary>
        /// Surface water pressure extrapolated to XLeft from the help verticals; zero when there is
        /// no waternet.
        /// </summary>
        public double PoreOnSurfaceLeft { get; set; }

        public double PoreOnSurfaceRight { get; set; }

        /// <summary>
        /// Phreatic level extrapolated to XLeft;
        /// FillPointsWithPorePressuresDueToDegreeOfConsolidationLoad compares area midpoints
        /// against it.
        /// </summary>
        public double ZFreaLeft { get; set; }

        public double ZFreaRight { get; set; }

        /// <summary>
        /// Preconsolidation boundary extrapolated to XLeft, or NaN when no preload surface line is
        /// given.
        /// </summary>
        public double ZPreConBoundaryLeft { get; set; }

        public double ZPreConBoundaryRight { get; set; }

        /// <summary>
        /// xcoordinate at start of an interpolation column
        /// </summary>
        public double XLeft { get; set; }

        /// <summary>
        /// xcoordinate at end of an interpolation column
        /// </summary>
        public double XRight { get; set; }

        /// <summary>
        /// Unit weight of water copied from the waternet in AddColumnData; it turns head
        /// differences into pressures.
        /// </summary>
        public double GammaWater { get; set; }

        /// <summary>
        /// Relative position of the last x accepted by XIsInColumn, 0 at XLeft and 1 at XRight;
        /// every interpolation in RetrieveColumnData, GetArea and DetermineAreaNumber needs it to
        /// be set first.
        /// </summary>
        public double HorInpolFactor { get; set; }

        /// <summary>
        /// Sum of all permanent uniform loads acting on this interpolation column
        /// </summary>
        public double UniformLoadPermMagnitude { get; set; }

        /// <summary>
        /// Sum of all variable uniform loads acting on this interpolation column
        /// </summary>
        public double UniformLoadTempMagnitude { get; set; }

        /// <summary>
        /// Gets or sets z coordinate of phreatic level within this interpolation column
        /// </summary>
        public double ZFrea { get; set; }

        /// <summary>
        /// Slope of the top of the first area across the column in radians, set by
        /// DetermineColumnData.
        /// </summary>
        public double TopAngle { get; set; }

        /// <summary>
        /// Sets the pore pressure at the surface of this interpolation voertical
        /// </summary>
        public double PoreOnSurface { get; set; }

        /// <summary>
        /// The setter replaces the list reference itself, so the caller and the column share the
        /// same list afterwards.
        /// </summary>
        public List<InterpolationArea> Areas
        {
            get { return areas; }
            set { areas = value; }
        }

        #endregion Properties

        /// <summary>
        /// Both bounds are inclusive, so an x on the shared edge of two neighbouring columns is
        /// accepted by both. On a hit the x and the horizontal factor are stored, for example XLeft
        /// 10, XRight 14 and x 11 give a factor of 0.25; on a miss the previous factor stays.
        /// </summary>
        public bool XIsInColumn(double xCoor)
        {
            if (xCoor >= this.XLeft && xCoor <= this.XRight)
            {
                this.xCoordinate = xCoor;
                this.HorInpolFactor = (this.xCoordinate - this.XLeft) / (this.XRight - this.XLeft);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the top of the first area as the surface of the column; with no areas TopAngle
        /// keeps its earlier value. For example a top rising from 1 at XLeft 0 to 2 at XRight 1
        /// gives Atan2(1, 1), about 0.785 radians.
        /// </summary>
        public void DetermineColumnData()
        {
            if (Areas.Count > 0)
            {
                double zLeft = Areas[0].TopLeftPoint.ZCoordinate;
                double zRight = Areas[0].TopRightPoint.ZCoordinate;
                TopAngle = Math.Atan2((zRight - zLeft), (XRight - XLeft));
            }
        }

        /// <summary>
        /// retrieves (interpolate) required data
        /// </summary>
        public void RetrieveColumnData()
        {
            // Each value is a linear interpolation between its left and right edge values at
            // HorInpolFactor, for example a surface pore pressure of 10 on the left, 20 on the
            // right and a factor of 0.25 give 12.5.
            PoreOnSurface = this.PoreOnSurfaceLeft + this.HorInpolFactor * (this.PoreOnSurfaceRight - this.PoreOnSurfaceLeft);
            ZFrea = ZFreaLeft + HorInpolFactor * (ZFreaRight - ZFreaLeft);
            UniformLoadPermMagnitude = this.TopLoadPermLeft + this.HorInpolFactor * (this.TopLoadPermRight - this.TopLoadPermLeft);
            UniformLoadTempMagnitude = this.TopLoadTempLeft + this.HorInpolFactor * (this.TopLoadTempRight - this.TopLoadTempLeft);
        }

        /// <param name="zCoord">z coordinate at which area is searched</param>
        public InterpolationArea GetArea(double zCoord)
        {
            // Stores z for the column and scans the areas from top to bottom, computing each
            // area's top and bottom at the current horizontal factor.
            zCoordinate = zCoord;
            
            foreach (InterpolationArea area in Areas)
            {
                double topZ = area.TopLeftPoint.ZCoordinate + HorInpolFactor * 
                              (area.TopRightPoint.ZCoordinate - area.TopLeftPoint.ZCoordinate);
                double bottomZ = area.BottomLeftPoint.ZCoordinate + HorInpolFactor * 
                                 (area.BottomRightPoint.ZCoordinate - area.BottomLeftPoint.ZCoordinate);
                // The delta tolerance lets a z on a boundary match, and because the scan runs top
                // down, a z on the boundary between two areas returns the upper one.
                if (zCoordinate <= topZ + delta && zCoordinate >= bottomZ - delta)
                {
                    area.HorizontalInterpolationFactor = HorInpolFactor;
                    // The factor is 0 at the top and 1 at the bottom; for example top 2, bottom -2
                    // and z 1 give (1 - 2) / (-2 - 2) = 0.25. The factors are written into the
                    // shared area object, so they hold only until the next GetArea call that lands
                    // in the same area.
                    area.VerticalInterpolationFactor = (zCoordinate - topZ) / (bottomZ - topZ);
                    area.ZCoordinate = zCoordinate;
                    return area;
                }
            }
            // No area contains z, for example a point above the top of the first area.
            return null;
        }

        /// <summary>
        /// Uses the same top and bottom interpolation as GetArea, but without the delta tolerance
        /// and without changing any area.
        /// </summary>
        public int DetermineAreaNumber(double aZCoordinate)
        {
            for (int i = 0; i < Areas.Count; i++)
            {
                double topZ = Areas[i].TopLeftPoint.ZCoordinate + HorInpolFactor *
                              (Areas[i].TopRightPoint.ZCoordinate - Areas[i].TopLeftPoint.ZCoordinate);
                double bottomZ = Areas[i].BottomLeftPoint.ZCoordinate + HorInpolFactor *
                                 (Areas[i].BottomRightPoint.ZCoordinate - Areas[i].BottomLeftPoint.ZCoordinate);
                if (aZCoordinate <= topZ && aZCoordinate >= bottomZ)
                {
                    return i;
                }
            }
            // A z outside all areas yields 0, the same value as a z in the first area.
            return 0;
        }

        /// <summary>
        /// AddColumnData and CreateAreas read the help x positions and the two 1D profiles set
        /// here. Both x values are rounded to three decimals, so for XLeft 0 and XRight 1 the help
        /// verticals are 0.333 and 0.667, not exact thirds, and
        /// GetAreaBoundaryValuesByExtrapolation works with these rounded values.
        /// </summary>
        public void CreateHelpVerticals(SoilProfile2D profile2D)
        {
            helpLeftX = RoundThreeDigits(GetXAtOneThird());
            helpRightX = RoundThreeDigits(GetXAtTwoThird());

            helpProfileLeft = profile2D.GetSoilProfile1D(helpLeftX);
            helpProfileRight = profile2D.GetSoilProfile1D(helpRightX);
        }

        /// <summary>
        /// The steps are ordered by their inputs: total pore pressure sums the waternet and
        /// consolidation pore pressures, and effective stress subtracts that total from the total
        /// stress, so moving a step earlier would make it read values that are not yet filled.
        /// HorInpolFactor should already be set, because RetrieveColumnData interpolates the load
        /// magnitudes that the total stress adds.
        /// </summary>
        public void FillPointsWithData(Waternet waternet)
        {
            RetrieveColumnData();

            FillPointsWithTotalStressData();

            // Without a phreatic line the PnLinePore values of the points are not written here.
            if (waternet != null && waternet.PhreaticLine != null)
                FillPointsWithWaternetPressures(waternet);

            FillPointsWithPorePressuresDueToDegreeOfConsolidationLoad();

            FillPointsWithTotalPorePressures();

            FillPointsWithEffectiveStresses();

            FillPointsWithPreLoadStressData();
        }

        /// <summary>
        /// Samples water, preload and load data at the help verticals and stores the extrapolated
        /// edge values that RetrieveColumnData later interpolates.
        /// </summary>
        public void AddColumnData(Waternet waternet, GeometryPointString preloadSurfaceLine, List<UniformLoad> uniformLoads)
        {
            

            //waternetpoints            
            if (waternet != null && waternet.PhreaticLine != null)
            {
                GammaWater = waternet.UnitWeight;
                helpZFreaLeft = waternet.PhreaticLine.GetZAtX(helpLeftX);
                helpZFreaRight = waternet.PhreaticLine.GetZAtX(helpRightX);

                // Phreatic levels at the help verticals are extrapolated to the column edges; for
                // example levels 1.0 and 1.3 at the thirds of a column from 0 to 3 give 0.7 at
                // XLeft and 1.6 at XRight.
                var boundaryValuesPhreaticLevel = GetAreaBoundaryValuesByExtrapolation(helpZFreaLeft, helpZFreaRight);
                ZFreaLeft = boundaryValuesPhreaticLevel.LeftValue;
                ZFreaRight = boundaryValuesPhreaticLevel.RightValue;

                // Water standing above the top layer loads the surface: with a phreatic level 0.5
                // above the top and a unit weight of 10, the surface pressure is 5.
                if (helpZFreaLeft > helpProfileLeft.Layers[0].TopLevel)
                    helpPoreLeft = (helpZFreaLeft - helpProfileLeft.Layers[0].TopLevel) * GammaWater;
                if (helpZFreaRight > helpProfileRight.Layers[0].TopLevel)
                    helpPoreRight = (helpZFreaRight - helpProfileRight.Layers[0].TopLevel) * GammaWater;
    
                var boundaryValuesPorePressure = GetAreaBoundaryValuesByExtrapolation(helpPoreLeft, helpPoreRight);

                PoreOnSurfaceLeft = boundaryValuesPorePressure.LeftValue;
                PoreOnSurfaceRight = boundaryValuesPorePressure.RightValue;
            }
            else // No waternet defined, therefore no pore pressures.
            {
                // With no phreatic line both surface pressures are zero, while ZFreaLeft and
                // ZFreaRight keep their earlier values.
                PoreOnSurfaceLeft = 0.0;
                PoreOnSurfaceRight = 0.0;
            }

            //preload or precon surface
            if (preloadSurfaceLine != null)
            {
                // The help-vertical levels are kept for GetZCoordinates, and the extrapolated edge
                // levels for FillPointsWithPreLoadStressData.
                helpZPreconBounLeft = preloadSurfaceLine.GetZAtX(helpLeftX);
                helpZPreconBounRight = preloadSurfaceLine.GetZAtX(helpRightX);

                var boundaryValuesPreConBoundary = GetAreaBoundaryValuesByExtrapolation(helpZPreconBounLeft,
                                                                                        helpZPreconBounRight);
                ZPreConBoundaryLeft = boundaryValuesPreConBoundary.LeftValue;
                ZPreConBoundaryRight = boundaryValuesPreConBoundary.RightValue;
            }
            else
            {
                // NaN marks an absent preload surface; GetZCoordinates skips NaN, and in
                // FillPointsWithPreLoadStressData every comparison with NaN fails, so all preload
                // stresses at area bottoms become zero.
                ZPreConBoundaryLeft = double.NaN;
                ZPreConBoundaryRight = double.NaN;
                helpZPreconBounLeft = double.NaN;
                helpZPreconBounRight = double.NaN;
            }

            //loads
            if (uniformLoads != null)
            {
                // A load counts only when it strictly spans the column middle: with XLeft 10 and
                // XRight 12, a load from 9 to 13 counts, but one ending at 11 does not. Its full
                // magnitude goes to both edges, so partial cover of the column is ignored.
                double middle = 0.5 * (XLeft + XRight);

                // Totals are reset before summing, so repeated calls do not accumulate; with a
                // null load list the earlier totals stay unchanged.
                TopLoadPermLeft = 0.0;
                TopLoadPermRight = 0.0;

                TopLoadTempLeft = 0.0;
                TopLoadTempRight = 0.0;

                foreach (UniformLoad load in uniformLoads)
                {
                    // Every load type other than Permanent is summed as temporary load.
                    if (load.LoadType == UniformLoad.LoadTypeEnum.Permanent)
                    {
                        if (load.XStart < middle && load.XEnd > middle)
                        {
                            this.TopLoadPermLeft += load.Magnitude;
                            this.TopLoadPermRight += load.Magnitude;
                        }
                    }
                    else
                    {
                        if (load.XStart < middle && load.XEnd > middle)
                        {
                            this.TopLoadTempLeft += load.Magnitude;
                            this.TopLoadTempRight += load.Magnitude;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the area stack from the help-vertical z lists and appends to the existing areas
        /// without clearing them. It reads helpZFreaLeft and helpZFreaRight, which AddColumnData
        /// sets, and uses consolidationMatrix without a null check.
        /// </summary>
        public void CreateAreas(SoilProfile2D profile2D, Waternet waternet, GeometryPointString preloadSurfaceLine,
                                DegreeofConsolidationMatrix consolidationMatrix)
        {
            // Waterline intersections are collected only when a phreatic line exists; with null
            // lists only soil, phreatic and preload levels bound the areas.
            var waterlineListLeft = waternet != null && waternet.PhreaticLine != null ? waternet.IntersectListOnlyWaterlines(helpLeftX) : null;
            var waterlineListRight = waternet != null && waternet.PhreaticLine != null ? waternet.IntersectListOnlyWaterlines(helpRightX) : null;

            if (preloadSurfaceLine != null)
            {
                helpZPreconBounLeft = preloadSurfaceLine.GetZAtX(helpLeftX);
                helpZPreconBounRight = preloadSurfaceLine.GetZAtX(helpRightX);
            }

            // Each list holds descending z levels; consecutive pairs become the top and bottom of
            // one area, and the same index on both sides is paired into one area.
            helpLeftpoints = GetZCoordinates(helpProfileLeft, helpZFreaLeft, waterlineListLeft, helpZPreconBounLeft);
            helpRightpoints = GetZCoordinates(helpProfileRight, helpZFreaRight, waterlineListRight, helpZPreconBounRight);

            // adjust length of left and right vertical grid points lists
            if (helpLeftpoints.Count != helpRightpoints.Count)
            {
                // When the sides differ in count, the longer list loses points until both match.
                // Each pass removes the lower point of the closest pair in the longer list; for
                // example [0, -0.002, -2, -1005] loses -0.002 when matched against [0, -2, -1005].
                var largerList = (helpLeftpoints.Count > helpRightpoints.Count) ? helpLeftpoints : helpRightpoints;
                var smallerList = (helpLeftpoints.Count < helpRightpoints.Count) ? helpLeftpoints : helpRightpoints;
                while (largerList.Count > smallerList.Count)
                {
                    double minZdiff = double.MaxValue;
                    int minZdiffIndex = -1;
                    for (int i = 0; i < largerList.Count - 1; i++)
                    {
                        if (Math.Abs(largerList[i + 1] - largerList[i]) < minZdiff)
                        {
                            minZdiffIndex = i + 1;
                            minZdiff = Math.Abs(largerList[i + 1] - largerList[i]);
                        }
                    }

                    // Do not removed layers that differ too much from the left and the right side.
                    // Instead, throw exception that left/right side of interpolation column is too different.
                    if (minZdiff >= 0.003)
                        break;

                    largerList.RemoveAt(minZdiffIndex);
                }
            }

            // The message receives the column's x bounds as arguments to identify which column
            // failed.
            if (helpLeftpoints.Count != helpRightpoints.Count)
            {
                string message = LocalizationManager.GetTranslatedText(this, "NumberOfAreasAtLeftAndRightSidesOfColumnIsDifferent{0}{1}");

                var msg = string.Format(message, this.XLeft, this.XRight);

                throw new Exception(msg);
            }
            // Only levels at or below the top of the left profile start an area, so levels above
            // the surface, such as a preload boundary above ground, make no area; the last pair
            // reaches down to the extra level 1000 below the profile bottom.
            for (int i = 0; i < helpLeftpoints.Count - 1; i++)
            {
                if (helpLeftpoints[i] <= helpProfileLeft.Layers[0].TopLevel + 1e-9)
                {
                    var area = new InterpolationArea();
                    area.HelpZTopLeft = helpLeftpoints[i];
                    area.HelpZTopRight = helpRightpoints[i];
                    area.HelpZBottomLeft = helpLeftpoints[i + 1];
                    area.HelpZBottomRight = helpRightpoints[i + 1];

                    // The bottom area lies below the last soil layer, so it reuses the soil of the
                    // area above and has no soil layer, which also keeps its degree of
                    // consolidation at zero.
                    if (i == helpLeftpoints.Count - 2) // The most bottom Area
                    {
                        area.Soil = areas[areas.Count - 1].Soil; // Use the soil of the layer above
                        area.SoilLayer = null;
                    }
                    else
                    {
                        // The soil is picked at the mid-depth of the area on the left help
                        // vertical, and the 2D layer at the same point, so the right side never
                        // decides the soil.
                        area.Soil = getSoilAtZ(helpProfileLeft, 0.5 * (area.HelpZTopLeft + area.HelpZBottomLeft));
                        var pos = new GeometryPoint(helpLeftX, 0.0, 0.5 * (area.HelpZTopLeft + area.HelpZBottomLeft));
                        area.SoilLayer = profile2D.GetSoilLayer(pos);
                    }

                    object last = null;
                    // The first consolidator that is a UniformLoad supplies the degree of
                    // consolidation for this area's layer; other consolidator types are ignored.
                    foreach (var consolidator in consolidationMatrix.Consolidators)
                    {
                        if (consolidator is UniformLoad)
                        {
                            last = consolidator;
                            break;
                        }
                    }

                    // Zero when no uniform load consolidator exists or the area has no soil layer;
                    // the value is treated as a percentage, since
                    // FillPointsWithPorePressuresDueToDegreeOfConsolidationLoad divides it by 100.
                    area.DegreeOfConsolidationDueToLoad = 0.0;
                    if (last != null && area.SoilLayer != null)
                        area.DegreeOfConsolidationDueToLoad =
                            consolidationMatrix.GetConsolidationValue(last, area.SoilLayer).Value;

                    // POP is copied here only when the soil uses it; FillPointsWithTotalStressData
                    // later sets POP from the soil in every case.
                    if (area.Soil.UsePop)
                    {
                        area.POP = area.Soil.POP;
                    }

                    // These are the soil's raw strength values; FillPointsWithTotalStressData
                    // replaces Phi and Cohesion with dilatancy-reduced values.
                    area.Phi = area.Soil.FrictionAngle;

                    area.Cohesion = area.Soil.Cohesion;
                    area.ShearStrenghModel = area.Soil.ShearStrengthModel;

                    // Top and bottom levels at the help verticals are extrapolated to the column
                    // edges, so the area corners at XLeft and XRight lie on the line through the
                    // help-vertical levels, not on the actual layer boundaries there.
                    var boundaryValuesTopAreaBoundary = GetAreaBoundaryValuesByExtrapolation(area.HelpZTopLeft,
                                                                                             area.HelpZTopRight);
                    var boundaryValuesBottomAreaBoundary = GetAreaBoundaryValuesByExtrapolation(area.HelpZBottomLeft,
                                                                                                area.HelpZBottomRight);

                    area.TopLeftPoint = new InterpolationPoint
                        {
                            XCoordinate = XLeft,
                            ZCoordinate = boundaryValuesTopAreaBoundary.LeftValue
                        };
                    area.TopRightPoint = new InterpolationPoint
                        {
                            XCoordinate = XRight,
                            ZCoordinate = boundaryValuesTopAreaBoundary.RightValue
                        };
                    area.BottomLeftPoint = new InterpolationPoint
                        {
                            XCoordinate = XLeft,
                            ZCoordinate = boundaryValuesBottomAreaBoundary.LeftValue
                        };
                    area.BottomRightPoint = new InterpolationPoint
                        {
                            XCoordinate = XRight,
                            ZCoordinate = boundaryValuesBottomAreaBoundary.RightValue
                        };

                    areas.Add(area);
                }
            }
        }

        #region Helper methods

        /// <summary>
        /// Fits a straight line through one value at each help vertical and reads it at XLeft and
        /// XRight. For XLeft 0, XRight 3 and help verticals at 1 and 2, values 10 and 16 give a
        /// slope of 6, so 4 on the left and 22 on the right. The tangent of the Atan2 angle equals
        /// that slope while the left help vertical lies left of the right one.
        /// </summary>
        public AreaBoundary GetAreaBoundaryValuesByExtrapolation(double valueOneThird, double valueTwoThird)
        {
            double valueLeft;
            double valueRight;

            double atanangle = 0;

            // Values within 1E-06 of each other are returned unchanged with angle 0, so a flat
            // line skips the trigonometric round trip.
            if (Math.Abs(valueOneThird - valueTwoThird) < 1E-06)
            {
                valueLeft = valueOneThird;
                valueRight = valueTwoThird;
                return new AreaBoundary
                {
                    LeftValue = valueLeft,
                    RightValue = valueRight,
                    AtanAngle = atanangle
                };
            }

            atanangle = Math.Atan2(valueTwoThird - valueOneThird, helpRightX - helpLeftX);
            valueLeft = valueOneThird - Math.Tan(atanangle) * (helpLeftX - XLeft);
            valueRight = valueTwoThird + Math.Tan(atanangle) * (XRight - helpRightX);

            return new AreaBoundary
                {
                    LeftValue = valueLeft,
                    RightValue = valueRight,
                    AtanAngle = atanangle
                };
        }

        /// <summary>
        /// Sets the x-coordinate of the left hand side vertical of this interpolation column
        /// </summary>
        public void SetHelpLeftX(int leftX)
        {
            // The int parameter is widened to double, so only whole x values can be set; the 1D
            // profile from CreateHelpVerticals is not refreshed.
            helpLeftX = leftX;
        }

        /// <summary>
        /// Sets the x-coordinate of the right hand side vertical of this interpolation column
        /// </summary>
        public void SetHelpRightX(int rightX)
        {
            helpRightX = rightX;
        }

        /// <summary>
        /// Treats any value within 0.001 of an existing entry as already present, so near-duplicate
        /// levels from layers, water and preload become one area boundary; an empty list reports
        /// not present.
        /// </summary>
        private bool isNotPresent(List<double> zCoordinates, double aZCoor)
        {
            bool notPresent = true;

            foreach (double item in zCoordinates)
            {
                if (Math.Abs(aZCoor - item) <= 0.001)
                {
                    notPresent = false;
                    break;
                }
            }

            return notPresent;
        }

        /// <summary>
        /// Gathers every level that bounds an area at one help vertical. For layer tops 0 and -2, a
        /// last bottom of -5 and a phreatic level of -1, the result is [0, -1, -2, -5, -1005].
        /// </summary>
        private List<double> GetZCoordinates(SoilProfile1D profile1d, double zPhreatic,
                                             List<Waternet.IntersectWaterLine> waterLineList, double helpZPreconBoun)
        {
            List<double> result = new List<double>();

            // add top levels of the different layers
            for (int i = 0; i < profile1d.LayerCount; i++)
            {
                if (isNotPresent(result, profile1d.Layers[i].TopLevel))
                {
                    result.Add(profile1d.Layers[i].TopLevel);
                }
            }

            // add top level and bottom level of material layers within this Column
            if (isNotPresent(result, profile1d.Layers[profile1d.LayerCount - 1].BottomLevel))
            {
                result.Add(profile1d.Layers[profile1d.LayerCount - 1].BottomLevel);
            }
            if (!double.IsNaN(helpZPreconBoun) && isNotPresent(result, helpZPreconBoun))
            {
                result.Add(helpZPreconBoun);
            }

            // The phreatic level is added only below the top of the first layer; above ground it
            // bounds no soil.
            if (isNotPresent(result, zPhreatic) && zPhreatic < profile1d.Layers[0].TopLevel)
            {
                result.Add(zPhreatic);
            }
            if (waterLineList != null && waterLineList.Count > 0)
            {
                for (int i = 0; i < waterLineList.Count; i++)
                {
                    if (isNotPresent(result, waterLineList[i].Z))
                        result.Add(waterLineList[i].Z);
                }
            }

            // An extra level 1000 below the profile bottom is always added, without the duplicate
            // check, and becomes the bottom of the deepest area.
            result.Add(profile1d.Layers[profile1d.LayerCount - 1].BottomLevel - 1000);
            // Sorting and then reversing gives descending z, top first.
            result.Sort();
            result.Reverse();

            return result;
        }

        /// <summary>
        /// Returns the soil of the first layer whose bounds contain z, both bounds inclusive, so a
        /// z on a shared boundary gets the upper layer; a z outside all layers gets the bottom
        /// layer's soil.
        /// </summary>
        private Soil getSoilAtZ(SoilProfile1D aSoilProfile, double aZCoor)
        {
            for (int i = 0; i < aSoilProfile.LayerCount; i++)
            {
                if (aZCoor <= aSoilProfile.Layers[i].TopLevel && aZCoor >= aSoilProfile.Layers[i].BottomLevel)
                {
                    return (aSoilProfile.Layers[i] as SoilLayer).Soil;
                }
            }

            return (aSoilProfile.Layers[aSoilProfile.LayerCount - 1] as SoilLayer).Soil;
        }

        /// <summary>
        /// Walks the areas from top to bottom, accumulating soil weight per unit area on each help
        /// vertical and extrapolating the sums to the column edges at every area bottom. It also
        /// refreshes the strength parameters from the soil and fills the measured undrained shear
        /// strength for field Su layers.
        /// </summary>
        private void FillPointsWithTotalStressData()
        {
            double helpSoilPart1;
            double helpSoilPart2;
            double helpSoilLeft = 0.0;
            double helpSoilRight = 0.0;
            double helpTotalLeft = 0.0;
            double helpTotalRight = 0.0;
            double extraLoadWaterLeft = 0.0;
            double extraLoadWaterRight = 0.0;
            // Water standing above the first area's top adds its weight to the total stress but
            // not to the soil stress.
            if (Areas.Count > 0)
            {
                if (helpZFreaLeft > areas[0].HelpZTopLeft)
                    extraLoadWaterLeft = (helpZFreaLeft - areas[0].HelpZTopLeft) * GammaWater;
                if (helpZFreaRight > areas[0].HelpZTopRight)
                    extraLoadWaterRight = (helpZFreaRight - areas[0].HelpZTopRight) * GammaWater;
                var boundaryValuesWaterOnSurface = GetAreaBoundaryValuesByExtrapolation(extraLoadWaterLeft,
                                                                                        extraLoadWaterRight);

                // now fill in begin points
                areas[0].TopLeftPoint.SoilStress = 0.0;
                areas[0].TopRightPoint.SoilStress = 0.0;
                // Total stress at the surface is the ponding water plus both uniform loads, which
                // RetrieveColumnData interpolated.
                areas[0].TopLeftPoint.TotalStress = boundaryValuesWaterOnSurface.LeftValue +
                                                    UniformLoadPermMagnitude + UniformLoadTempMagnitude;
                areas[0].TopRightPoint.TotalStress = boundaryValuesWaterOnSurface.RightValue +
                                                     UniformLoadPermMagnitude + UniformLoadTempMagnitude;
            }

            for (int i = 0; i < Areas.Count; i++)
            {
                // Reloaded from the soil on every call, so the dilatancy reduction below is
                // applied to raw values and does not compound over repeated calls.
                areas[i].Phi = areas[i].Soil.FrictionAngle;
                areas[i].Cohesion = areas[i].Soil.Cohesion;

                areas[i].DilatancyType = areas[i].Soil.DilatancyType;
                areas[i].POP = areas[i].Soil.POP;
                areas[i].OCR = areas[i].Soil.OCR;

                // Associated sets the dilatancy equal to the friction angle, Constant sets it to
                // zero and Nonassociated sets it to minus the friction angle; any other value
                // leaves the area's dilatancy as it was.
                switch (areas[i].DilatancyType)
                {
                    case DilatancyType.Associated:
                        areas[i].Dilatancy = areas[i].Soil.FrictionAngle;
                        break;
                    case DilatancyType.Constant:
                        areas[i].Dilatancy = 0;
                        break;
                    case DilatancyType.Nonassociated:
                        areas[i].Dilatancy = -areas[i].Soil.FrictionAngle;
                        break;
                }

                double sinPhi = Math.Sin(areas[i].Phi * CDegreeToRad);
                double cosPhi = Math.Cos(areas[i].Phi * CDegreeToRad);
                double cosDil = Math.Cos(areas[i].Dilatancy * CDegreeToRad);
                double sinDil = Math.Sin(areas[i].Dilatancy * CDegreeToRad);

                // Reduced strength: tan phi* = cos psi sin phi / (1 - sin psi sin phi) and c* = c
                // cos psi cos phi / (1 - sin psi sin phi). With phi 30 and psi 30 both stay
                // unchanged; with psi 0, phi becomes about 26.6 degrees and the cohesion is
                // multiplied by about 0.866.
                double Dividend = cosDil * sinPhi;
                double Divider = 1 - sinDil * sinPhi;
                double tanReducedPhi = Dividend / Divider;

                double Dividend2 = cosDil * cosPhi;
                double Divider2 = 1 - sinDil * sinPhi;
                double cohesionReductionFactor = Dividend2 / Divider2;
                areas[i].Phi = Math.Atan(tanReducedPhi) * CRadToDegree;
                areas[i].Cohesion = areas[i].Cohesion * cohesionReductionFactor;

                // Stresses carry over from the previous area's bottom, so the stress at each
                // boundary is continuous.
                if (i > 0)
                {
                    areas[i].TopLeftPoint.SoilStress = areas[i - 1].BottomLeftPoint.SoilStress;
                    areas[i].TopRightPoint.SoilStress = areas[i - 1].BottomRightPoint.SoilStress;

                    areas[i].TopLeftPoint.TotalStress = areas[i - 1].BottomLeftPoint.TotalStress;
                    areas[i].TopRightPoint.TotalStress = areas[i - 1].BottomRightPoint.TotalStress;
                }

                // The unit weight is chosen by comparing the area's mid-depth at the left help
                // vertical with the left phreatic level, and the same choice is used for the right
                // side. For a 2 m thick area with a below-phreatic weight of 18, the sum grows by
                // 36.
                if (0.5 * (areas[i].HelpZTopLeft + areas[i].HelpZBottomLeft) < helpZFreaLeft)
                {
                    helpSoilPart1 = (areas[i].HelpZTopLeft - areas[i].HelpZBottomLeft) * areas[i].Soil.BelowPhreaticLevel;
                    helpSoilPart2 = (areas[i].HelpZTopRight - areas[i].HelpZBottomRight) * areas[i].Soil.BelowPhreaticLevel;
                }
                else
                {
                    helpSoilPart1 = (areas[i].HelpZTopLeft - areas[i].HelpZBottomLeft) * areas[i].Soil.AbovePhreaticLevel;
                    helpSoilPart2 = (areas[i].HelpZTopRight - areas[i].HelpZBottomRight) * areas[i].Soil.AbovePhreaticLevel;
                }
                helpSoilLeft = helpSoilLeft + helpSoilPart1;
                helpSoilRight = helpSoilRight + helpSoilPart2;
                // The running sums belong to the help verticals and are extrapolated anew at each
                // bottom, so edge values are never summed directly.
                var boundaryValuesBottomSoilStress = GetAreaBoundaryValuesByExtrapolation(helpSoilLeft, helpSoilRight);

                areas[i].BottomLeftPoint.SoilStress = boundaryValuesBottomSoilStress.LeftValue;
                areas[i].BottomRightPoint.SoilStress = boundaryValuesBottomSoilStress.RightValue;

                // Total stress adds the unextrapolated ponding water and the loads to the running
                // soil sum before extrapolation.
                helpTotalLeft = helpSoilLeft + extraLoadWaterLeft + UniformLoadTempMagnitude + UniformLoadPermMagnitude;
                helpTotalRight = helpSoilRight + extraLoadWaterRight + UniformLoadTempMagnitude +
                                 UniformLoadPermMagnitude;
                var boundaryValuesBottomTotalStress = GetAreaBoundaryValuesByExtrapolation(helpTotalLeft, helpTotalRight);

                areas[i].BottomLeftPoint.TotalStress = boundaryValuesBottomTotalStress.LeftValue;
                areas[i].BottomRightPoint.TotalStress = boundaryValuesBottomTotalStress.RightValue;
            }

            // This for loop is used to set the "SuMeasured" property of the points of areas that belnog to a "Su Field" layer. 
            // Every area in this soilayer gets a property "SuMeasured"
            for (int IAreaIndex = 0; IAreaIndex < Areas.Count - 1; IAreaIndex++)
            {
                // Each run of consecutive areas that share one soil object with the
                // SuFieldStrengthDirect model is handled as one layer; the last area is left out
                // here and handled after the loop.
                if (areas[IAreaIndex].Soil.ShearStrengthModel == ShearStrengthModel.SuFieldStrengthDirect)
                {
                    int currentAreaNr = IAreaIndex; //Current interpolation Vertical
                    int temp = IAreaIndex; // Used for finding the bottom layer of SuField Layer
                    //Analyse the next areas while their soil is the same as the current one and areas[temp+2] exists.
                    while (temp < (Areas.Count - 2) && areas[temp + 1].Soil == areas[currentAreaNr].Soil)
                        temp++;

                    // Su is interpolated linearly from CuTop at the top of the run to CuBottom at
                    // its bottom, separately on each edge with that edge's z values. For a run
                    // from z 0 with CuTop 10 to z -4 with CuBottom 30, a point at z -1 gets 15.
                    double zata = areas[currentAreaNr].TopLeftPoint.ZCoordinate;
                    double zatb = areas[temp].BottomLeftPoint.ZCoordinate;
                    double suma = areas[currentAreaNr].Soil.CuTop;
                    double sumab = areas[currentAreaNr].Soil.CuBottom;

                    double zatc = areas[currentAreaNr].TopRightPoint.ZCoordinate;
                    double zatd = areas[temp].BottomRightPoint.ZCoordinate;

                    for (int ISoilLayerIndex = currentAreaNr; ISoilLayerIndex < temp + 1; ISoilLayerIndex++)
                    {
                        // set the variable "Sum" of the points at the left hand side of the soil layer's areas using linear interpolation
                        areas[ISoilLayerIndex].TopLeftPoint.SuMeasured =
                            HelpFunctions.LinInpolY(zata, suma, zatb, sumab, areas[ISoilLayerIndex].TopLeftPoint.ZCoordinate);
                        areas[ISoilLayerIndex].BottomLeftPoint.SuMeasured =
                            HelpFunctions.LinInpolY(zata, suma, zatb, sumab, areas[ISoilLayerIndex].BottomLeftPoint.ZCoordinate);

                        // set the variable "Sum" of the points at the right hand side of the soil layer's areas using linear interpolation
                        areas[ISoilLayerIndex].TopRightPoint.SuMeasured =
                            HelpFunctions.LinInpolY(zatc, suma, zatd, sumab, areas[ISoilLayerIndex].TopRightPoint.ZCoordinate);
                        areas[ISoilLayerIndex].BottomRightPoint.SuMeasured =
                            HelpFunctions.LinInpolY(zatc, suma, zatd, sumab, areas[ISoilLayerIndex].BottomRightPoint.ZCoordinate);

                        // Every area in the run records the run's first and last area.
                        areas[ISoilLayerIndex].TopLayerArea = areas[currentAreaNr];
                        areas[ISoilLayerIndex].BottomLayerArea = areas[temp];
                    }
                    // Jumps to the run's last area, so the loop increment continues below the run.
                    IAreaIndex = temp;
                }
            }

            // This part is the same functionality as above for the last layer (interpolation of last two)
            // take into account if it is an Su field layer

            if (Areas.Count > 0)
            {
                // The last area extends the Su gradient of the area above it instead of using
                // CuTop and CuBottom. For an area above running from z -3 with Su 25 to z -5 with
                // Su 35, the gradient is -5, so a last area from -5 to -1005 ends at 35 +
                // (-5)(-1000) = 5035.
                if (Areas[Areas.Count - 1].Soil.ShearStrengthModel == ShearStrengthModel.SuFieldStrengthDirect)
                {
                    double plhp = areas[Areas.Count - 2].TopLeftPoint.ZCoordinate;
                    double plhp2 = areas[Areas.Count - 2].BottomLeftPoint.ZCoordinate;
                    double v4 = 0;
                    // A zero or negative thickness of the area above leaves the gradient at zero,
                    // so the Su stays constant through the last area.
                    if (plhp - plhp2 > 0)
                    {
                        v4 =
                            (areas[Areas.Count - 2].TopLeftPoint.SuMeasured -
                             areas[Areas.Count - 2].BottomLeftPoint.SuMeasured) / (plhp - plhp2);
                    }
                    areas[Areas.Count - 1].TopLeftPoint.SuMeasured = areas[Areas.Count - 2].BottomLeftPoint.SuMeasured;
                    areas[Areas.Count - 1].BottomLeftPoint.SuMeasured = areas[Areas.Count - 1].TopLeftPoint.SuMeasured +
                                                                        v4 *
                                                                        (areas[Areas.Count - 1].BottomLeftPoint.ZCoordinate -
                                                                         areas[Areas.Count - 1].TopLeftPoint.ZCoordinate);

                    // Do the same for the right hand side
                    plhp = areas[Areas.Count - 2].TopRightPoint.ZCoordinate;
                    plhp2 = areas[Areas.Count - 2].BottomRightPoint.ZCoordinate;

                    v4 = 0;
                    if (plhp - plhp2 > 0)
                    {
                        v4 =
                            (areas[Areas.Count - 2].TopRightPoint.SuMeasured -
                             areas[Areas.Count - 2].BottomRightPoint.SuMeasured) / (plhp - plhp2);
                    }

                    areas[Areas.Count - 1].TopRightPoint.SuMeasured = areas[Areas.Count - 2].BottomRightPoint.SuMeasured;
                    areas[Areas.Count - 1].BottomRightPoint.SuMeasured = areas[Areas.Count - 1].TopRightPoint.SuMeasured +
                                                                         v4 *
                                                                         (areas[Areas.Count - 1].BottomRightPoint.ZCoordinate -
                                                                          areas[Areas.Count - 1].TopRightPoint.ZCoordinate);
                }

            }
        }

        /// <summary>
        /// Computes the waternet pore pressure at the top and bottom of each area on both help
        /// verticals and extrapolates each pair to the column edges. The top passes down true and
        /// the bottom down false, so where a boundary meets a waterline within 0.01, the top takes
        /// the head of the line at or below it and the bottom takes the level from above;
        /// double.MaxValue as surface level keeps the surface branch of GetPorePressure unused.
        /// </summary>
        private void FillPointsWithWaternetPressures(Waternet waternet)
        {
            for (int i = 0; i < Areas.Count; i++)
            {
                double PorePressureAtLeftSideOfColumnAtTheTopputOfForceColumn = GetPorePressure(waternet, helpLeftX,
                                                                                               areas[i].HelpZTopLeft,
                                                                                               double.MaxValue,
                                                                                               true);
                double PorePressureAtRightSideOfColumnAtTheTopOfForceColumn = GetPorePressure(waternet, helpRightX,
                                                                                              areas[i].HelpZTopRight,
                                                                                              double.MaxValue,
                                                                                              true);

                var boundaryValuesTopPorePressure =
                    GetAreaBoundaryValuesByExtrapolation(PorePressureAtLeftSideOfColumnAtTheTopputOfForceColumn,
                                                         PorePressureAtRightSideOfColumnAtTheTopOfForceColumn);

                areas[i].TopLeftPoint.PnLinePore = boundaryValuesTopPorePressure.LeftValue;
                areas[i].TopRightPoint.PnLinePore = boundaryValuesTopPorePressure.RightValue;

                double PorePressureAtLeftSideOfColumnAtTheBottputOfForceColumn = GetPorePressure(waternet, helpLeftX,
                                                                                                 areas[i].HelpZBottomLeft,
                                                                                                 double.MaxValue,
                                                                                                 false);
                double PorePressureAtRightSideOfColumnAtTheBottomOfForceColumn = GetPorePressure(waternet, helpRightX,
                                                                                                 areas[i].
                                                                                                     HelpZBottomRight,
                                                                                                 double.MaxValue,
                                                                                                 false);

                var boundaryValuesBottomPorePressure =
                    GetAreaBoundaryValuesByExtrapolation(PorePressureAtLeftSideOfColumnAtTheBottputOfForceColumn,
                                                         PorePressureAtRightSideOfColumnAtTheBottomOfForceColumn);

                areas[i].BottomLeftPoint.PnLinePore = boundaryValuesBottomPorePressure.LeftValue;
                areas[i].BottomRightPoint.PnLinePore = boundaryValuesBottomPorePressure.RightValue;
            }
        }

        /// <summary>
        /// The excess pore pressure from the temporary load is the part not yet consolidated, (1 -
        /// U / 100) times the load. An area counts only if its mid-depth is at or below the
        /// phreatic level on at least one edge; with U 60 and a load of 20, all four corners get 8.
        /// </summary>
        private void FillPointsWithPorePressuresDueToDegreeOfConsolidationLoad()
        {
            for (int i = 0; i < Areas.Count; i++)
            {
                double helpPreLeft;
                double ZMiddleLeft = 0.5 * (areas[i].TopLeftPoint.ZCoordinate + areas[i].BottomLeftPoint.ZCoordinate);

                double ZMiddleRight = 0.5 * (areas[i].TopRightPoint.ZCoordinate + areas[i].BottomRightPoint.ZCoordinate);

                if ((ZMiddleLeft > ZFreaLeft) && (ZMiddleRight > ZFreaRight))
                {
                    helpPreLeft = 0;
                }
                else
                {
                    helpPreLeft = UniformLoadTempMagnitude;
                }

                double PorstDegreeOfConsolidation =
                    (1 - areas[i].DegreeOfConsolidationDueToLoad / 100) * helpPreLeft;

                areas[i].TopLeftPoint.PorePressureDueToDegreeofConsolidationLoad = PorstDegreeOfConsolidation;

                areas[i].TopRightPoint.PorePressureDueToDegreeofConsolidationLoad = PorstDegreeOfConsolidation;

                areas[i].BottomLeftPoint.PorePressureDueToDegreeofConsolidationLoad = PorstDegreeOfConsolidation;

                areas[i].BottomRightPoint.PorePressureDueToDegreeofConsolidationLoad = PorstDegreeOfConsolidation;
            }
        }

        /// <summary>
        /// Sums the waternet and consolidation pore pressures per corner; PnLinePore holds whatever
        /// value it had when there was no phreatic line.
        /// </summary>
        private void FillPointsWithTotalPorePressures()
        {
            for (int i = 0; i < Areas.Count; i++)
            {
                areas[i].TopLeftPoint.TotalPore = areas[i].TopLeftPoint.PnLinePore +
                                                  areas[i].TopLeftPoint.PorePressureDueToDegreeofConsolidationLoad;

                areas[i].TopRightPoint.TotalPore = areas[i].TopRightPoint.PnLinePore +
                                                   areas[i].TopRightPoint.PorePressureDueToDegreeofConsolidationLoad;

                areas[i].BottomLeftPoint.TotalPore = areas[i].BottomLeftPoint.PnLinePore +
                                                     areas[i].BottomLeftPoint.PorePressureDueToDegreeofConsolidationLoad;

                areas[i].BottomRightPoint.TotalPore = areas[i].BottomRightPoint.PnLinePore +
                                                      areas[i].BottomRightPoint.PorePressureDueToDegreeofConsolidationLoad;
            }
        }

        /// <summary>
        /// Effective stress is total stress minus total pore pressure per corner, for example 100
        /// minus 40 gives 60; nothing clamps it, so it can become negative.
        /// </summary>
        private void FillPointsWithEffectiveStresses()
        {
            for (int i = 0; i < Areas.Count; i++)
            {
                areas[i].TopLeftPoint.EffectiveStress = areas[i].TopLeftPoint.TotalStress - areas[i].TopLeftPoint.TotalPore;

                areas[i].TopRightPoint.EffectiveStress = areas[i].TopRightPoint.TotalStress -
                                                         areas[i].TopRightPoint.TotalPore;

                areas[i].BottomLeftPoint.EffectiveStress = areas[i].BottomLeftPoint.TotalStress -
                                                           areas[i].BottomLeftPoint.TotalPore;
                areas[i].BottomRightPoint.EffectiveStress = areas[i].BottomRightPoint.TotalStress -
                                                            areas[i].BottomRightPoint.TotalPore;
            }
        }

        /// <summary>
        /// Accumulates soil weight only for areas whose top lies at or below the preconsolidation
        /// boundary, within 0.001, giving the vertical stress below that boundary; areas above it
        /// get zero at their bottom. The top of each area copies the bottom of the area above, and
        /// the help-vertical tops are compared with the boundary extrapolated to XLeft.
        /// </summary>
        private void FillPointsWithPreLoadStressData()
        {
            double helpSoilPart1;
            double helpSoilPart2;
            double helpSoilLeft = 0.0;
            double helpSoilRight = 0.0;

            if (Areas.Count > 0)
            {
                areas[0].TopLeftPoint.PreLoadStress = 0.0;
                areas[0].TopRightPoint.PreLoadStress = 0.0;
            }

            for (int i = 0; i < Areas.Count; i++)
            {
                if (i > 0)
                {
                    areas[i].TopLeftPoint.PreLoadStress = areas[i - 1].BottomLeftPoint.PreLoadStress;
                    areas[i].TopRightPoint.PreLoadStress = areas[i - 1].BottomRightPoint.PreLoadStress;
                }

                if (ZPreConBoundaryLeft != double.NaN)
                {
                    if ((areas[i].HelpZTopLeft <= ZPreConBoundaryLeft + 0.001))
                    {
                        // The same choice between weights above and below the phreatic level as
                        // for the total stress, decided on the left help vertical.
                        if (0.5 * (areas[i].HelpZTopLeft + areas[i].HelpZBottomLeft) < helpZFreaLeft)
                        {
                            helpSoilPart1 = (areas[i].HelpZTopLeft - areas[i].HelpZBottomLeft) *
                                            areas[i].Soil.BelowPhreaticLevel;
                            helpSoilPart2 = (areas[i].HelpZTopRight - areas[i].HelpZBottomRight) *
                                            areas[i].Soil.BelowPhreaticLevel;
                        }
                        else
                        {
                            helpSoilPart1 = (areas[i].HelpZTopLeft - areas[i].HelpZBottomLeft) *
                                            areas[i].Soil.AbovePhreaticLevel;
                            helpSoilPart2 = (areas[i].HelpZTopRight - areas[i].HelpZBottomRight) *
                                            areas[i].Soil.AbovePhreaticLevel;
                        }

                        helpSoilLeft = helpSoilLeft + helpSoilPart1;
                        helpSoilRight = helpSoilRight + helpSoilPart2;

                        var boundaryValuesBottomPreLoadStress = GetAreaBoundaryValuesByExtrapolation(helpSoilLeft,
                                                                                                     helpSoilRight);

                        areas[i].BottomLeftPoint.PreLoadStress = boundaryValuesBottomPreLoadStress.LeftValue;
                        areas[i].BottomRightPoint.PreLoadStress = boundaryValuesBottomPreLoadStress.RightValue;
                    }
                    else
                    {
                        areas[i].BottomLeftPoint.PreLoadStress = 0.0;
                        areas[i].BottomRightPoint.PreLoadStress = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Rounds to three decimals with ties away from zero; both help vertical positions use this
        /// rounding.
        /// </summary>
        private static double RoundThreeDigits(double valueLeft)
        {
            return Math.Round(valueLeft, 3, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// For XLeft 0 and XRight 3 this gives 2, and GetXAtOneThird gives 1.
        /// </summary>
        private double GetXAtTwoThird()
        {
            return XLeft + 2 * (XRight - XLeft) / 3;
        }

        private double GetXAtOneThird()
        {
            return XLeft + (XRight - XLeft) / 3;
        }

        public override string ToString()
        {
            // Shows the x range with two decimals, for example 10.00 - 12.50.
            return string.Format("{0:F2} - {1:F2}", XLeft, XRight);
        }

        /// <summary>
        /// Finds a piezometric level at (x, z) and returns (level - z) times the water unit weight,
        /// never below zero. The level comes from the phreatic line or from the head lines of the
        /// nearest waterlines above z and at or below z, interpolated between them.
        /// </summary>
        private double GetPorePressure(Waternet waternet, double x, double z, double surfaceLevel, bool down)
        {
            double porePressure = 0.0;

            PhreaticLine phreaticLine = waternet.PhreaticLine;

            double gammaWater = waternet.UnitWeight;
            if (phreaticLine == null)
            {
                return porePressure;
            }

            double zatXatPhreaticLevel = phreaticLine.GetZAtX(x);

            // Points at or above the phreatic level have no pore pressure.
            if (zatXatPhreaticLevel <= z)
            {
                return porePressure; // = 0.0
            }
            else
            {
                // Only reached for z above surfaceLevel; the callers in this class pass
                // double.MaxValue, so they never take this branch.
                if (z > surfaceLevel)
                {
                    return Math.Max(0, (zatXatPhreaticLevel - z) * gammaWater);
                }
            }

            List<Waternet.IntersectWaterLine> waterLineList = GetWaterlineListAtX(x, waternet);
            bool found = false;
            bool foundUp = false;
            double minDis = 999;
            double minDisup = 999;
            double valueatPhreaticLine;
            int indexAt = 0;
            int indexup = 0;
            // Signed distance from z to each waterline intersection; a positive value means the
            // line lies above z.
            List<double> deltaZWaterLine = new List<double>();
            if (waterLineList.Count > 0)
            {
                for (int i = 0; i < waterLineList.Count; i++)
                {
                    deltaZWaterLine.Add(waterLineList[i].Z - z);
                }
            }

            // Tracks the nearest intersection strictly above z and, separately, the nearest at or
            // below z; on ties the earlier entry is kept.
            for (int j = 0; j < waterLineList.Count; j++)
            {
                if (deltaZWaterLine[j] > 0)
                {
                    if (!found)
                    {
                        minDis = Math.Abs(deltaZWaterLine[j]);
                        indexAt = j;
                        found = true;
                    }
                    else if (Math.Abs(deltaZWaterLine[j]) < minDis)
                    {
                        minDis = Math.Abs(deltaZWaterLine[j]);
                        indexAt = j;
                    }
                }
                else if (!foundUp)
                {
                    minDisup = Math.Abs(deltaZWaterLine[j]);
                    indexup = j;
                    foundUp = true;
                }
                else if (Math.Abs(deltaZWaterLine[j]) < minDisup)
                {
                    minDisup = Math.Abs(deltaZWaterLine[j]);
                    indexup = j;
                }
            }

            // The phreatic line gives the upper level when no waterline lies above z or when it is
            // at least as close as the nearest one; otherwise the nearest line above gives its
            // head, or the phreatic level if that line has no head line.
            if (!found || Math.Abs(zatXatPhreaticLevel - z) <= minDis)
            {
                minDis = Math.Abs(zatXatPhreaticLevel - z);
                valueatPhreaticLine = zatXatPhreaticLevel;
            }
            else
            {
                GeometryPointString headLine = waterLineList[indexAt].HeadLine;
                if (headLine != null)
                {
                    valueatPhreaticLine = headLine.GetZAtX(x);
                }
                else
                {
                    valueatPhreaticLine = zatXatPhreaticLevel;
                }
            }

            // Without a line at or below z, the upper level applies directly.
            if (!foundUp)
            {
                porePressure = (valueatPhreaticLine - z) * gammaWater;
            }
            else
            {
                GeometryPointString headLine = waterLineList[indexup].HeadLine;
                if (headLine != null)
                {
                    double zpheadlineup = waterLineList[indexup].HeadLine.GetZAtX(x);
                    // When the lines above and below are less than 0.01 apart around z, down
                    // selects the lower head and otherwise the upper level, so the interpolation
                    // below never divides by a sum under 0.01.
                    if (Math.Abs(minDis + minDisup) <= 0.01)
                    {
                        if (down)
                        {
                            porePressure = (zpheadlineup - z) * gammaWater;
                        }
                        else
                        {
                            porePressure = (valueatPhreaticLine - z) * gammaWater;
                        }
                    }
                    else
                    {
                        // Linear interpolation by distance between the lower head and the upper
                        // level: with the upper level 5 at 1 above z 0 and the lower head 1 at 3
                        // below, the level is 1 + 3 x 4 / 4 = 4, and with a unit weight of 10 the
                        // pressure is 40.
                        double zpIVAt = zpheadlineup + minDisup * ((valueatPhreaticLine - zpheadlineup) / (minDis + minDisup));
                        porePressure = (zpIVAt - z) * gammaWater;
                    }
                }
                else
                {
                    porePressure = (valueatPhreaticLine - z) * gammaWater;
                }
            }


            // Negative results, from levels below z, are clamped to zero.
            return Math.Max(0, porePressure);
        }

        /// <summary>
        /// This function returns the a list of Z values and waterlines on the specified X location.
        /// </summary>
        /// <param name="aXCoor"> User input, The X coordinate </param>
        /// <param name="waternet">Users input, the waternet containing waterline</param>
        /// <returns>List of Z values and matching waterline on the specified X coor.</returns>
        private List<Waternet.IntersectWaterLine> GetWaterlineListAtX(double aXCoor, Waternet waternet)
        {
            // Collects every intersection of every waternet line whose x range includes aXCoor,
            // both ends inclusive, each paired with its line and that line's head line; a line
            // crossed more than once gives several entries, and GetPorePressure then searches them
            // by distance.
            List<Waternet.IntersectWaterLine> result = new List<Waternet.IntersectWaterLine>();

            // Loop through all lines of waternet, select first WaterLine which combine to this X coordinate
            var waternetList = waternet.WaternetLineList;
            for (int i = 0; i < waternetList.Count; i++)
            {
                if (waternetList[i].GetMinX() <= aXCoor && waternet.WaternetLineList[i].GetMaxX() >= aXCoor)
                {
                    List<double> zList = waternetList[i].GetAllZatXForLine(aXCoor);
                    for (int j = 0; j < zList.Count; j++)
                    {
                        Waternet.IntersectWaterLine nextInserter = default(Waternet.IntersectWaterLine);

                        nextInserter.Z = zList[j];
                        nextInserter.WaterLine = waternetList[i];
                        nextInserter.HeadLine = waternetList[i].HeadLine;

                        result.Add(nextInserter);
                    }
                }
            }
            return result;
        }

        #endregion Helper methods
    }
}
