/*
 * Computes an uplift-Van safety factor for a dual-circle sliding curve: an active circle and a
 * passive circle joined by a horizontal bar along a shared tangent line. FillSlices must run
 * first, because it calls PrepareCalculation, the only place that sets the left/right centres,
 * radii and tangent level that every later moment method reads. GetSafetyFactor then runs
 * DetermineDrivingMoments, which sums soil, water and uniform-load moments about each centre and
 * sets reverseGeom. LiftMethode then iterates the factor until the ratio of resisting to driving
 * horizontal force settles. Slice stresses and the active, passive and horizontal forces are
 * written back onto the slices and the curve along the way.
 */
using System;
using Quarovan.Geometry;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;
namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Keeps every intermediate result in fields, so one instance holds the state of the last curve
    /// it processed, and a second curve on the same instance overwrites it.
    /// </summary>
    public class UpliftVanCalculation : SlidingCurveCalculation
    {
        /// <summary>
        /// Total driving moment of the active side: the left total normally, the right total when
        /// reverseGeom is set.
        /// </summary>
        private double activeDrivingMoment; // Verticaal
        /// <summary>
        /// Net horizontal force on the active side from the last outer pass: driving moment minus
        /// factored resistance, divided by the reduced radius.
        /// </summary>
        private double activeForce;
        private double activeForce0; // Verticaal
        private double activeResistingMoment; // Verticaal
        /// <summary>
        /// Unfactored bar strength divided by the trial factor of the last outer pass.
        /// </summary>
        private double horForce;
        private double horForce0;
        private double loadMomentLeft;
        private double loadMomentRight;
        private double passiveDrivingMoment; // Verticaal
        private double passiveForce;
        private double passiveForce0; // Verticaal
        private double passiveResistingMoment; // Verticaal
        /// <summary>
        /// Signed distance from the left centre down to the tangent line, positive only when the
        /// centre lies above it.
        /// </summary>
        private double radLeft;
        private double radRight;
        private double drivingMoment;
        private double resistingMoment;
        /// <summary>
        /// Resisting force sum of the first outer pass of LiftMethode, kept apart from the final
        /// value.
        /// </summary>
        private double resistingMoment0;
        /// <summary>
        /// Set by DetermineDrivingMoments when the right side drives harder; it then swaps which
        /// side LiftMethode treats as active.
        /// </summary>
        private bool reverseGeom;
        private double soilMomentLeft;
        private double soilMomentRight;
        /// <summary>
        /// Soil, water and load driving moments of the left circle added together; LiftMethode
        /// reads this total, not the separate parts.
        /// </summary>
        private double totDrivingLeft;
        private double totDrivingRight;
        private double waterMomentLeft;
        private double waterMomentRight;
        private double xActiveCentre;
        /// <summary>
        /// Centre with the smaller x of the two circles; see PrepareCalculation.
        /// </summary>
        private double xMidLeft;
        private double xMidRight;
        private double xPassiveCentre;
        private double zActiveCentre;
        private double zMidLeft;
        private double zMidRight;
        private double zPassiveCentre;
        /// <summary>
        /// Level of the horizontal bar, shared by both circles as their lowest point.
        /// </summary>
        private double zTangent;
        #region Properties
        /// <summary>
        /// The moment methods use xMidLeft and xMidRight, which only PrepareCalculation sets, so
        /// changing this value does not move the centres they use; PrepareCalculation also
        /// overwrites it.
        /// </summary>
        public double XActiveCentre
        {
            get { return xActiveCentre; }
            set { xActiveCentre = value; }
        }

        public double ZActiveCentre
        {
            get { return zActiveCentre; }
            set { zActiveCentre = value; }
        }

        public double XPassiveCentre
        {
            get { return xPassiveCentre; }
            set { xPassiveCentre = value; }
        }

        public double ZPassiveCentre
        {
            get { return zPassiveCentre; }
            set { zPassiveCentre = value; }
        }

        /// <summary>
        /// Computed on each read from the current centre and tangent, so it follows the setters,
        /// unlike the signed radLeft and radRight.
        /// </summary>
        public double ActiveRadius
        {
            get { return GetActiveRadius(); }
        }

        public double PassiveRadius
        {
            get { return GetPassiveRadius(); }
        }

        public double ZTangent
        {
            get { return zTangent; }
            set { zTangent = value; }
        }

        public double ActiveDrivingMoment
        {
            get { return activeDrivingMoment; }
            set { activeDrivingMoment = value; }
        }

        public double PassiveDrivingMoment
        {
            get { return passiveDrivingMoment; }
            set { passiveDrivingMoment = value; }
        }

        public double ActiveResistingMoment
        {
            get { return activeResistingMoment; }
            set { activeResistingMoment = value; }
        }

        public double PassiveResistingMoment
        {
            get { return passiveResistingMoment; }
            set { passiveResistingMoment = value; }
        }

        /// <summary>
        /// Holds the value from the first outer pass of the last LiftMethode run.
        /// </summary>
        public double ResistingMoment0
        {
            get { return resistingMoment0; }
            set { resistingMoment0 = value; }
        }

        public double ResistingMoment
        {
            get { return resistingMoment; }
            set { resistingMoment = value; }
        }

        /// <summary>
        /// Its sign also steers GetResistingMoment, which flips slice bottom angles when it is
        /// positive, so setting it changes the next calculation.
        /// </summary>
        public double DrivingMoment
        {
            get { return drivingMoment; }
            set { drivingMoment = value; }
        }

        /// <summary>
        /// Read-only here; LiftMethode sets it on every outer pass.
        /// </summary>
        public double ActiveForce
        {
            get { return activeForce; }
        }

        public double PassiveForce
        {
            get { return passiveForce; }
        }

        public double HorForce
        {
            get { return horForce; }
        }

        public double ActiveForce0
        {
            get { return activeForce0; }
        }

        public double PassiveForce0
        {
            get { return passiveForce0; }
        }

        public double HorForce0
        {
            get { return horForce0; }
        }

        /// <summary>
        /// Overwritten by DetermineDrivingMoments, which folds it into the left total at that
        /// moment, so setting it afterwards does not change the factor.
        /// </summary>
        public double WaterMomentLeft
        {
            get { return waterMomentLeft; }
            set { waterMomentLeft = value; }
        }

        public double WaterMomentRight
        {
            get { return waterMomentRight; }
            set { waterMomentRight = value; }
        }

        /// <summary>
        /// Overwritten by DetermineDrivingMoments just like the water moments; only the totals feed
        /// LiftMethode.
        /// </summary>
        public double LoadMomentRight
        {
            get { return loadMomentRight; }
            set { loadMomentRight = value; }
        }

        public double LoadMomentLeft
        {
            get { return loadMomentLeft; }
            set { loadMomentLeft = value; }
        }

        #endregion Properties

        #region Moments / Forces Methods

        /// <summary>
        /// Returns the pore pressure moment of a vertical stripe, resulting from the pore pressure profile.
        /// This moment is taken around the given rotational point(xCoor, zCoor).
        /// The Pore pressures are interpolated between the pressures at the boundaries, as used in Profile2D.
        /// </summary>
        /// <param name="poreTop">Horizontal pore pressure in top given by the profile.</param>
        /// <param name="poreBottom">Horizontal pore pressure in bottom given by the profile.</param>
        /// <param name="zTop">Z-coordinate of top.</param>
        /// <param name="zBottom">Z-coordinate of bottom.</param>
        /// <param name="zRotPoint">Z-coordinate of rotational point.</param>
        /// <returns>Pore moment in kNm/m.</returns>
        private double DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures(double poreTop,
                                                                                     double poreBottom,
                                                                                     double zTop,
                                                                                     double zBottom,
                                                                                     double zRotPoint)
        {
            // Splits the trapezoidal pressure diagram into a rectangle of the smaller pressure and
            // a triangle of the difference. Levers to the rotation point are absolute distances,
            // so the result is never negative for non-negative pressures and callers apply the
            // sign. Example: poreTop 10, poreBottom 30, zTop 5, zBottom 2 and zRotPoint 10 give a
            // rectangle of 30 × 6.5 = 195 plus a triangle of 30 × 7 = 210, 405 in all.
            double verticalThickness = Math.Abs(zTop - zBottom);
            // This local shadows the horForce field, which stays unchanged.
            double horForce = Math.Min(poreTop, poreBottom) * verticalThickness;
            double leverArmForce = Math.Abs(zRotPoint - 0.5 * (zTop + zBottom));
            double moment = horForce * leverArmForce;

            double momTriangle = 0.5 * verticalThickness * Math.Abs(poreTop - poreBottom);
            double leverArmTri;

            // A triangle's resultant lies a third of its height from its wide side: near the
            // bottom when the bottom pressure is larger, otherwise near the top.
            if (poreTop < poreBottom)
            {
                leverArmTri = Math.Abs(zRotPoint - (zBottom + verticalThickness / 3.0));
            }
            else
            {
                leverArmTri = Math.Abs(zRotPoint - (zTop - verticalThickness / 3.0));
            }

            moment = moment + momTriangle * leverArmTri;

            return moment;
        } // DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures()

        /// <summary>
        /// Fills the geometries of the slices.
        /// - Gets the soil geometries.
        /// - Sets the angle and computes the geometry between surface and water line.
        /// - Determine the extra geometries for the slices due to the waternet.
        /// </summary>
        /// <param name="slidingCurve">The sliding curve.</param>
        public override void FillSlices(SlidingCurve slidingCurve)
        {
            // The cast throws InvalidCastException for any other curve type. PrepareCalculation
            // must run here, because it is the only place the centres, radii and tangent level
            // used by the moment methods are set.
            SlidingDualCircle dualCircle = (SlidingDualCircle) slidingCurve;
            PrepareCalculation(dualCircle);
            double lenAdd = 0.0;
            for (int i = 0; i < slidingCurve.Slices.Count; i++)
            {
                // Each slice gets a new filler tied to the shared preprocessed data.
                SlicesFiller sf = new SlicesFiller();
                sf.PreProces = PreProcessCalculation;
                // The bounds are strict, so only slices between the two circles, on the horizontal
                // bar, take the offset; slices LeftNumber and RightNumber belong to the circles.
                if (i < dualCircle.RightNumber && i > dualCircle.LeftNumber)
                {
                    
                    lenAdd = 0.02;// toevoeger van twee kolommen om het geschiedende traject en het passieve terrein waarbij er geen sprake is van
                    // een uittredingsgradient. DIt is het traject tussen de punten A en B van figuur 5.3.
                    sf.FillSlicesByInterpolation(slidingCurve.Slices[i], lenAdd);
                    var slic = new Slice();
                    lenAdd = -0.02;
                    sf.FillSlicesByInterpolation(slic, lenAdd);
                }
                else
                {
                    // Circle slices are filled without an offset.
                    lenAdd = 0.0;
                    sf.FillSlicesByInterpolation(slidingCurve.Slices[i], lenAdd);
                }
            }
        } // FillSlices()

        ///<summary>
        /// Calculates the safety factor of a dual circle sliding curve.
        ///</summary>
        public override double GetSafetyFactor(SlidingCurve slidingCurve)
        {
            // Only a dual circle carries the two centres and the tangent line this calculation
            // needs; any other curve type ends in an ArgumentException with a translated message.
            if (slidingCurve is SlidingDualCircle)
            {
                SlidingDualCircle dualCircle = (SlidingDualCircle) slidingCurve;
                return GetStabilityFactor(dualCircle);
            }
            else
            {
                //Something is wrong...
                string message = LocalizationManager.GetTranslatedText(this, "SlidingCurveShouldBeDualCircle");
                throw new ArgumentException(message);
            }
        } // GetSafetyFactor()

        public override void CreateSlices(SlidingCurve slidingCurve)
        {
            // Every input comes from PreProcessCalculation and must be set before
            // CreateUpliftVanSlices builds the curve's slices; the target slice width is the
            // curve's maximum slice width.
            SlicesCreator x = new SlicesCreator();
            x.ChangingPoints = PreProcessCalculation.ChangingPoints;
            x.SetSoilProfile2D(PreProcessCalculation.Profile2D);
            x.SetWaternet(PreProcessCalculation.Waternet);
            x.SetSurfaceLine(PreProcessCalculation.SurfaceLine);
            x.StriveWidth = slidingCurve.MaximumSliceWidth;
            x.CreateUpliftVanSlices((SlidingDualCircle) slidingCurve);
        }

        // Determines Variables needed to perform calculation; such as slidingCurve centres.
        private void PrepareCalculation(SlidingDualCircle slidingCurve)
        {
            // A circle's Y is used as the vertical z coordinate throughout.
            xPassiveCentre = slidingCurve.PassiveCircle.X;
            zPassiveCentre = slidingCurve.PassiveCircle.Y;

            xActiveCentre = slidingCurve.ActiveCircle.X;
            zActiveCentre = slidingCurve.ActiveCircle.Y;

            zTangent = slidingCurve.TangentLine;

            // Orders the two circles by x, so left and right quantities always refer to geometric
            // sides; the 1e-9 tolerance sends equal x values to this branch. Example: active
            // centre (10, 5), passive centre (30, 4) and tangent -2 give left = active with radius
            // 7 and right = passive with radius 6.
            if (xActiveCentre < xPassiveCentre + 1e-9)
            {
                xMidLeft = xActiveCentre;
                zMidLeft = zActiveCentre;
                // The radius is measured straight down to the tangent line, so both circles touch
                // it at their lowest point.
                radLeft = zActiveCentre - zTangent;

                xMidRight = xPassiveCentre;
                zMidRight = zPassiveCentre;
                radRight = zPassiveCentre - zTangent;
            }
            else // xMidRight is more left than xMidLeft.
            {
                xMidLeft = xPassiveCentre;
                zMidLeft = zPassiveCentre;
                radLeft = zPassiveCentre - zTangent;

                xMidRight = xActiveCentre;
                zMidRight = zActiveCentre;
                radRight = zActiveCentre - zTangent;
            }
        } // PrepareCalculation()

        // We need to satisfy moment equilibrium before horizontal force equilibrium and only the mobilized part.
        // For slices to the left this mobilized bit is to the right and the left moment contribution
        // can be determined using the normal stress calculated (for effective stresses).
        private double DrivingSoilMomentLeft(SlidingDualCircle slidingCurve)
        {
            // Sums slice weight times horizontal distance from the left centre over slices 0 to
            // LeftNumber inclusive; slices left of the centre add and slices right of it subtract.
            // Example: centre x 10 and a slice at x 7 weighing 50 add 150.
            double moment = 0;
            for (int i = 0; i <= slidingCurve.LeftNumber; ++i)
            {
                var x = xMidLeft - slidingCurve.Slices[i].XCenter;
                moment += x * slidingCurve.Slices[i].Weight;
            }
            return moment;
        } // DrivingSoilMomentLeft()

        private double DrivingSoilMomentRight(SlidingDualCircle slidingCurve)
        {
            // The same sum over slices RightNumber to the last, about the right centre, so slices
            // to the right of it give negative moments.
            double moment = 0;
            for (int i = slidingCurve.RightNumber; i < slidingCurve.Slices.Count; ++i)
            {
                var x = xMidRight - slidingCurve.Slices[i].XCenter;
                moment += x*slidingCurve.Slices[i].Weight;
            }
            return moment;
        } // DrivingSoilMomentRight()

        // Determine the pore pressure moment of circle ends, until the tangent level.
        // More or less the same as in DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures.
        private double DetermineWaterMomentOnCircleEnd(Circle circle, bool isLeft)
        {
            // For values on the waternet line there is no Waternet column,
            // therefore 0,001 m is used left and right of the centre of the circle.
            // Result should be verified regarding this approach.
            InterpolationColumn col = isLeft ? PreProcessCalculation.GetColumnAtX(circle.Xcentre + 0.001)
                                             : PreProcessCalculation.GetColumnAtX(circle.Xcentre - 0.001);

            // The area containing the tangent level bounds the summation; a negative area number,
            // with the tangent outside the column, gives zero moment.
            int areaNum = col.DetermineAreaNumber(zTangent);
            if (areaNum < 0)
            {
                return 0;
            }

            double poreTop = 0;
            double poreBottom = 0;
            double verticalThickness = 0;
            double zBottom = 0;
            double moment = 0;
            // Relative position of the centre across the column, 0 at its left edge and 1 at its
            // right; every area receives it before its pressures are read. Example: a column from
            // 8 to 12 with the centre at 10 gives 0.5.
            double xInterpol = (circle.Xcentre - col.XLeft)/(col.XRight - col.XLeft);

            // Loop through all the stripes from surfaceLine to bottom of circle.
            if (areaNum == 0)
            {
                // With the tangent in the top area there is one segment, from that area's top down
                // to the tangent level, using the area's top and bottom pressures.
                col.Areas[0].HorizontalInterpolationFactor = xInterpol;
                verticalThickness = col.Areas[0].ZCoordinateTop();
                zBottom = zTangent;
                poreTop = col.Areas[0].PorePressureTop();
                poreBottom = col.Areas[0].PorePressureBottom();
                moment = moment +
                         DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures(poreTop, poreBottom,
                                                                                       verticalThickness, zBottom,
                                                                                       circle.Zcentre);
            }
            else
            {
                // Areas wholly above the tangent area contribute their full height.
                for (int i = 0; i < areaNum; ++i)
                {
                    col.Areas[i].HorizontalInterpolationFactor = xInterpol;
                    verticalThickness = col.Areas[i].ZCoordinateTop();
                    zBottom = col.Areas[i].ZCoordinateBottom();
                    poreTop = col.Areas[i].PorePressureTop();
                    poreBottom = col.Areas[i].PorePressureBottom();
                    moment = moment +
                             DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures(poreTop, poreBottom,
                                                                                           verticalThickness, zBottom,
                                                                                           circle.Zcentre);
                }

                // The last area.
                col.Areas[areaNum].HorizontalInterpolationFactor = xInterpol;
                // The area holding the tangent is cut at zTangent, and its bottom pressure is
                // interpolated there by PorePressureAtZ.
                verticalThickness = col.Areas[areaNum].ZCoordinateTop();
                zBottom = zTangent;
                poreTop = col.Areas[areaNum].PorePressureTop();
                poreBottom = col.Areas[areaNum].PorePressureAtZ(zBottom);

                moment = moment +
                         DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures(poreTop, poreBottom,
                                                                                       verticalThickness, zBottom,
                                                                                       circle.Zcentre);
            }

            // The left end is negated so the two circle ends act in opposite senses about their
            // centres.
            return isLeft ? -moment : moment;
        } // DetermineWaterMomentOnCircleEnd()

        private double WaterForceOnBarEnd(Circle circle, bool isLeft)
        {
            InterpolationColumn col;
            // The bar end reaches down to the circle bottom; with the radii passed in by
            // DetermineHorizontalWaterForceOnBarDueToInternPorePressures this is the tangent
            // level.
            double zBottom = circle.Zcentre - circle.Radius;

            // For values on the waternet line there is no Waternet column. Therefore 0,001 m is used left and right of the centre of the circle.
            col = isLeft ? PreProcessCalculation.GetColumnAtX(circle.Xcentre + 0.001)
                         : PreProcessCalculation.GetColumnAtX(circle.Xcentre - 0.001);

            // Searching 0.001 above the bottom means a bottom lying exactly on an area boundary
            // selects the area above it.
            int areaNum = col.DetermineAreaNumber(zBottom + 0.001);
            if (areaNum < 0)
            {
                return 0;
            }

            double poreTop = 0;
            double poreBottom = 0;
            double zTop = 0;
            double verticalThickness = 0;
            double force = 0;
            double xInterpol = (circle.Xcentre - col.XLeft)/(col.XRight - col.XLeft);

            if (areaNum == 0)
            {
                col.Areas[0].HorizontalInterpolationFactor = xInterpol;
                zTop = col.Areas[0].ZCoordinateTop();
                // Here verticalThickness holds the bottom z, not a thickness.
                verticalThickness = zBottom;
                poreTop = col.Areas[0].PorePressureTop();
                poreBottom = col.Areas[0].PorePressureBottom();
                // The force of a linear pressure profile is the mean pressure times the height.
                // Example: 0 at the top and 20 at 2 m lower give 20.
                force += 0.5*(poreTop + poreBottom)*(zTop - verticalThickness);
            }
            else
            {
                for (int i = 0; i < areaNum; ++i)
                {
                    col.Areas[i].HorizontalInterpolationFactor = xInterpol;
                    poreTop = col.Areas[i].PorePressureTop();
                    poreBottom = col.Areas[i].PorePressureBottom();
                    zTop = col.Areas[i].ZCoordinateTop();
                    verticalThickness = col.Areas[i].ZCoordinateBottom();

                    // Areas above the one containing the bottom contribute their full height.
                    force += 0.5*(poreTop + poreBottom)*(zTop - verticalThickness);
                }

                col.Areas[areaNum].HorizontalInterpolationFactor = xInterpol;
                zTop = col.Areas[areaNum].ZCoordinateTop();
                verticalThickness = zBottom;
                poreTop = col.Areas[areaNum].PorePressureTop();
                // The last area stops at the circle bottom, where its pressure is interpolated.
                poreBottom = col.Areas[areaNum].PorePressureAtZ(verticalThickness);
                force = force + 0.5*(poreTop + poreBottom)*(zTop - verticalThickness);
            }

            return force;
        } // WaterForceOnBarEnd()

        /// <summary>
        /// Gets the pore pressure on the surface line.
        /// </summary>
        /// <param name="xSurface">X-coordinate at the surface.</param>
        /// <returns>Pore Pressure at the surface</returns>
        private double DeterminePoreOnSurface(double xSurface)
        {
            double surface = 0;

            // Both levels are read at the same x; the surface geometry and the phreatic line must
            // be GeometryPointString instances, or the casts throw.
            double zPointAtSurface = ((GeometryPointString) PreProcessCalculation.SurfaceLine.Geometry).GetZAtX(xSurface);
            double zPointAtWaternetLine = ((GeometryPointString) PreProcessCalculation.Waternet.PhreaticLine).GetZAtX(xSurface);
            // Only water standing above the surface counts; anything else gives zero.
            if (zPointAtWaternetLine > zPointAtSurface)
            {
                surface = (zPointAtWaternetLine - zPointAtSurface)*PreProcessCalculation.Waternet.UnitWeight;
                // The result is the hydrostatic resultant 0.5·γ·h². Example: depth 2 and unit
                // weight 10 give 20, then 20 × 0.5 × 2 = 20.
                surface = surface*0.5*(zPointAtWaternetLine - zPointAtSurface); // Not water, but pore pressures!
            }

            return surface;
        } // DeterminePoreOnSurface()

        private double DetermineHorizontalWaterForceAtBarDueToFreeWater(bool isLeft)
        {
            double waterForce = 0.0;

            // Both sides are computed and isLeft picks one.
            double freeWaterMidLeft = DeterminePoreOnSurface(xMidLeft);
            double freeWaterMidRight = DeterminePoreOnSurface(xMidRight);
            waterForce = isLeft ? freeWaterMidLeft : freeWaterMidRight;

            return waterForce;
        } // DetermineHorizontalWaterForceAtBarDueToFreeWater()

        private double DetermineHorizontalWaterForceOnBarDueToInternPorePressures(bool isLeft)
        {
            // Circle around endPoint of bar.
            Circle circle = new Circle();
            double waterForce = 0;
            double poreLeft = 0;
            double poreRight = 0;
            // The circles are rebuilt from the ordered centres and signed radii, so
            // WaterForceOnBarEnd integrates down to the tangent level.
            circle.Xcentre = xMidLeft;
            circle.Zcentre = zMidLeft;
            circle.Radius = radLeft;
            poreLeft = WaterForceOnBarEnd(circle, true);
            circle.Xcentre = xMidRight;
            circle.Zcentre = zMidRight;
            circle.Radius = radRight;
            poreRight = WaterForceOnBarEnd(circle, false);
            waterForce = isLeft ? poreLeft : poreRight;
            return waterForce;
        } // DetermineHorizontalWaterForceOnBarDueToInternPorePressures()

        private double DetermineResultingHorizontalWaterForce(SlidingDualCircle slidingCurve)
        {
            double waterForce = 0;
            double waterForceFreeWaterLeft = DetermineHorizontalWaterForceAtBarDueToFreeWater(true);
            double waterForceFreeWaterRight = DetermineHorizontalWaterForceAtBarDueToFreeWater(false);
            double waterForceInternWaterLeft = DetermineHorizontalWaterForceOnBarDueToInternPorePressures(true);
            double waterForceInternWaterRight = DetermineHorizontalWaterForceOnBarDueToInternPorePressures(false);

            // Net horizontal water force, positive when the left side pushes harder. Example: left
            // 30 + 20 and right 25 + 5 give 20.
            waterForce = (waterForceFreeWaterLeft + waterForceInternWaterLeft)
                         - (waterForceFreeWaterRight + waterForceInternWaterRight);
            return waterForce;
        } // DetermineResultingHorizontalWaterForce()

        /// <summary>
        /// Determines the pore water moment on a bar due to pore pressures, taken around the tangent line.
        /// </summary>
        /// <param name="isLeft">Indicates whether the bar at the left is.</param>
        /// <returns>Pore water moment on a bar in kNm/m.</returns>
        private double DetermineWaterMomentOnBarDueToFreeWater(bool isLeft)
        {
            double moment = 0;
            double freewaterForce; // Forces only horizontal due to slices.
            double waterForceCentre; // Centre of horizontal pore pressure.
            double zPointSurfLine;
            double x;
            if (isLeft)
            {
                x = xMidLeft;
            }
            else
            {
                x = xMidRight;
            }
            // The free-water resultant acts a third of the water depth above the surface, at the
            // centroid of the triangular pressure diagram, and its lever is measured up from the
            // tangent line. Example: surface 0, phreatic level 3, unit weight 10 and tangent -5
            // give force 45 acting at 1, arm 6, moment 270.
            freewaterForce = DeterminePoreOnSurface(x);
            zPointSurfLine = ((GeometryPointString) PreProcessCalculation.SurfaceLine.Geometry).GetZAtX(x);
            double zPointWaternetLine = ((GeometryPointString) PreProcessCalculation.Waternet.PhreaticLine).GetZAtX(x);
            // Without water above the surface there is no free-water moment.
            if (zPointWaternetLine > zPointSurfLine)
            {
                waterForceCentre = ((zPointWaternetLine - zPointSurfLine)/3f) + zPointSurfLine;

                double armMoment = waterForceCentre - zTangent;

                moment = freewaterForce*armMoment;
            }
            else
            {
                moment = 0;
            }

            return moment;
        } // DetermineWaterMomentOnBarDueToFreeWater()

        /// <summary>
        /// Determines the pore water moment on a bar due to pore pressures,
        /// taken around a given Rotational Point.
        /// </summary>
        /// <param name="isLeft">Indicates whether the bar at the left is.</param>
        /// <param name="zRotationalPoint">Z-Coordinate of rotational point.</param>
        /// <returns>Pore water moment on a bar in kNm/m.</returns>
        private double DetermineWaterMomentOnBarDueToInternPorePressures(bool isLeft, double zRotationalPoint)
        {
            InterpolationColumn col;
            double x;
            if (isLeft)
            {
                x = xMidLeft;
            }
            else
            {
                x = xMidRight;
            }

            // For values on the waternet line there is no interpolation column For that reason a small value is used
            // left and right.
            col = isLeft ? PreProcessCalculation.GetColumnAtX(x + 0.001) : PreProcessCalculation.GetColumnAtX(x - 0.001);

            // Works like DetermineWaterMomentOnCircleEnd, except that the column is sampled at the
            // ordered centre x and moments are taken about zRotationalPoint; left results are
            // negated as well.
            int areaNum = col.DetermineAreaNumber(zTangent);
            if (areaNum < 0)
            {
                return 0;
            }

            double poreTop = 0;
            double poreBottom = 0;
            double verticalThickness = 0;
            double zBottom = 0;
            double moment = 0;
            // Example: a column from 8 to 12 with x at 9 gives 0.25.
            double xInterpol = (x - col.XLeft)/(col.XRight - col.XLeft);

            // Loop through all the slices.
            if (areaNum == 0)
            {
                col.Areas[0].HorizontalInterpolationFactor = xInterpol;
                verticalThickness = col.Areas[0].ZCoordinateTop();
                zBottom = zTangent;
                poreTop = col.Areas[0].PorePressureTop();
                poreBottom = col.Areas[0].PorePressureBottom();
                moment = moment +
                         DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures(poreTop, poreBottom,
                                                                                       verticalThickness, zBottom,
                                                                                       zRotationalPoint);
            }
            else
            {
                for (int i = 0; i < areaNum; ++i)
                {
                    col.Areas[i].HorizontalInterpolationFactor = xInterpol;
                    verticalThickness = col.Areas[i].ZCoordinateTop();
                    zBottom = col.Areas[i].ZCoordinateBottom();
                    poreTop = col.Areas[i].PorePressureTop();
                    poreBottom = col.Areas[i].PorePressureBottom();
                    moment = moment +
                             DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures(poreTop, poreBottom,
                                                                                           verticalThickness, zBottom,
                                                                                           zRotationalPoint);
                }

                // The last area.
                col.Areas[areaNum].HorizontalInterpolationFactor = xInterpol;
                verticalThickness = col.Areas[areaNum].ZCoordinateTop();
                zBottom = zTangent;
                poreTop = col.Areas[areaNum].PorePressureTop();
                poreBottom = col.Areas[areaNum].PorePressureAtZ(zBottom);

                moment = moment +
                         DetermineWaterMomentOnVerticalSegmentDueToInternPorePressures(poreTop, poreBottom,
                                                                                       verticalThickness, zBottom,
                                                                                       zRotationalPoint);
            }

            return isLeft ? -moment : moment;
        } // DetermineWaterMomentOnBarDueToInternPorePressures()

        private double DetermineWaterMomentOnActiveBarAroundGivenRotationalPoint(double zRotationalPoint)
        {
            // The active bar is the left one unless reverseGeom swaps the sides; each bar moment
            // adds the free water above the surface to the pore pressures down to the tangent
            // line.
            if (!reverseGeom)
            {
                return DetermineWaterMomentOnBarDueToFreeWater(true)
                       + DetermineWaterMomentOnBarDueToInternPorePressures(true, zRotationalPoint);
            }
            else
            {
                return DetermineWaterMomentOnBarDueToFreeWater(false)
                       + DetermineWaterMomentOnBarDueToInternPorePressures(false, zRotationalPoint);
            }

        } // DetermineWaterMomentOnActiveBarAroundGivenRotationalPoint()
        
        private double DetermineWaterMomentOnPassiveBarAroundGivenRotationalPoint(double zRotationalPoint)
        {
            // Mirrors the active case and picks the opposite side.
            if (!reverseGeom)
            {
                return DetermineWaterMomentOnBarDueToFreeWater(false)
                       + DetermineWaterMomentOnBarDueToInternPorePressures(false, zRotationalPoint);
            }
            else
            {
                return DetermineWaterMomentOnBarDueToFreeWater(true)
                       + DetermineWaterMomentOnBarDueToInternPorePressures(true, zRotationalPoint);
            }

        } // DetermineWaterMomentOnPassiveBarAroundGivenRotationalPoint()

        // We need to satisfy moment equilibrium before horizontal force equilibrium and only the mobilized part.
        // For slices to the left this mobilized bit is to the right and the left moment contribution
        // can be determined using the force calculated (cohesion and friction angle).
        // Although there is no contribution of normal stress (that's the point), there is water pressure and as
        // such a normal stress
        private double DrivingWaterMomentLeft(SlidingDualCircle slidingCurve)
        {
            double moment = 0; // order Nm/m = N, for SOLL's F_M_Driving1 and F_M_Driving2
            for (int i = 0; i <= slidingCurve.LeftNumber; ++i)
            {
                // Surface water load per slice: the vertical part times the horizontal offset from
                // the centre plus the horizontal part times the depth of the slice top below the
                // centre.
                double a = slidingCurve.Slices[i].XCenter - xMidLeft;
                double b = zMidLeft - slidingCurve.Slices[i].ZCenterTop;
                moment += (a * slidingCurve.Slices[i].VPoreOnSurface) + (b * slidingCurve.Slices[i].HPoreOnSurface);
            }

            var circle = new Circle();
            circle.Xcentre = xMidLeft;
            circle.Zcentre = zMidLeft;
            // zMidLeft minus zTangent equals radLeft, so this circle matches the one set up by
            // PrepareCalculation.
            circle.Radius = circle.Zcentre - zTangent;
            moment += WaterMomentOnVerticals(circle);

            // Adds the pore-water moment on the vertical through the centre down to the tangent,
            // negated for the left side.
            double endCirc = DetermineWaterMomentOnCircleEnd(circle, true);
            moment += endCirc;
            return moment;
        } // DrivingWaterMomentLeft()

        private double DrivingWaterMomentRight(SlidingDualCircle slidingCurve)
        {
            double moment = 0; // order Nm/m = N, for SOLL's F_M_Driving1 and F_M_Driving2
            for (int i = slidingCurve.RightNumber; i < slidingCurve.Slices.Count; ++i)
            {
                // Same surface-water terms as on the left side, about the right centre.
                double a = slidingCurve.Slices[i].XCenter - xMidRight;
                double b = zMidRight - slidingCurve.Slices[i].ZCenterTop;
                moment +=
                    (a * slidingCurve.Slices[i].VPoreOnSurface) + (b * slidingCurve.Slices[i].HPoreOnSurface);
            }
            var circle = new Circle();
            circle.Xcentre = xMidRight;
            circle.Zcentre = zMidRight;
            circle.Radius = circle.Zcentre - zTangent;
            moment += WaterMomentOnVerticals(circle);

            // The right end moment is added without negation.
            moment += DetermineWaterMomentOnCircleEnd(circle, false);
            return moment;
        } // DrivingWaterMomentRight()

        /// <summary>
        /// Determines the uniform load contribution.
        /// </summary>
        /// <param name="Xcentre">Rotational point of the slidingCurve.</param>
        /// <param name="Xstart">Start point of the slice.</param>
        /// <param name="Xend">End point of the slice.</param>
        /// <returns>The moment in (kN/m).</returns>
        private double UniformLoadMoment(double Xcentre, double Xstart, double Xend)
        {
            double moment = 0;
            // With no loads the moment stays zero.
            foreach (UniformLoad load in PreProcessCalculation.UniformLoads)
            {
                moment += load.GetMomentRoundX(Xcentre, Xstart, Xend);
            }

            return moment;
        } // UniformLoadMoment()

        /// <summary>
        /// Determines the slip driving moments.
        /// </summary>
        /// <param name="slidingCurve">The sliding circle.</param>
        public void DetermineDrivingMoments(SlidingDualCircle slidingCurve)
        {
            // The totals are rebuilt from scratch on each call, so values from an earlier curve do
            // not carry over; the centres must already come from PrepareCalculation.
            totDrivingLeft = 0;
            totDrivingRight = 0;

            soilMomentLeft = DrivingSoilMomentLeft(slidingCurve);
            soilMomentRight = DrivingSoilMomentRight(slidingCurve);
            waterMomentLeft = DrivingWaterMomentLeft(slidingCurve);
            waterMomentRight = DrivingWaterMomentRight(slidingCurve);
            // Loads count from the curve's left point to the left centre and from the right centre
            // to the right point.
            loadMomentLeft = UniformLoadMoment(xMidLeft, slidingCurve.LeftPoint.X, xMidLeft);
            loadMomentRight = UniformLoadMoment(xMidRight, xMidRight, slidingCurve.RightPoint.X);

            totDrivingLeft = soilMomentLeft + waterMomentLeft + loadMomentLeft;
            totDrivingRight = soilMomentRight + waterMomentRight + loadMomentRight;

            // The side with the larger absolute driving moment becomes active; a tie keeps the
            // left side active.
            reverseGeom = Math.Abs(totDrivingRight) > Math.Abs(totDrivingLeft);
        } // DetermineDrivingMoments()

        private double GetHorResistingForce(SlidingDualCircle slidingCurve,
                                            int startSlice,
                                            int endSlice,
                                            double factorFo)
        {
            // Sums the unfactored Mohr-Coulomb strength c + σ' tan φ times arc length over the bar
            // slices, with φ in degrees. Each slice also has its normal stress set to its
            // effective stress and its shear set to the strength divided by the trial factor.
            // Example: c 5, σ' 20 and φ 30° give τ ≈ 16.55; an arc of 2 adds ≈ 33.1, and a factor
            // of 1.5 gives a shear of ≈ 11.03.
            double horForce = 0; // Horizontal slice forces.
            double tau = 0;
            for (int i = startSlice; i <= endSlice; i++)
            {
                Slice slice = slidingCurve.Slices[i];

                double cohesion = slice.Cohesion;
                double tanPhi = Math.Tan(slice.Phi*Constants.CDegreeToRad);

                tau = cohesion + (slice.EffectiveStress*tanPhi);
                horForce += slice.ArcLength*tau;
                slice.NormalStress = slice.EffectiveStress;
                slice.ShearStress = tau/factorFo;
            }
            return horForce;
        } // GetHorResistingForce

        private double GetResistingMoment(SlidingDualCircle slidingCurve,
                                          int startSlice,
                                          int endSlice,
                                          double radius,
                                          double factorFo)
        {
            double resistingMoment = 0;
            double sigma;
            double localCohesion;
            double localTanPhi;
            double bottomAngle;
            double arcLength;

            // Sums unfactored strength times arc length divided by 1 + tan α tan φ / F over the
            // circle slices, then multiplies by the radius; callers divide by the trial factor
            // themselves.
            for (int i = startSlice; i <= endSlice; i++)
            {
                localCohesion = slidingCurve.Slices[i].Cohesion;
                localTanPhi = Math.Tan(slidingCurve.Slices[i].Phi*Constants.CDegreeToRad);

                bottomAngle = slidingCurve.Slices[i].BottomAngle;
                // Reads the DrivingMoment field from the previous computation, so the angle sign
                // depends on when LiftMethode last updated it.
                if (DrivingMoment > 0)
                {
                    bottomAngle = -bottomAngle;
                }
                // Lower limit on the bottom angle, in radians. Example: φ 30° and F 1 give 0.5 ×
                // 30° − 45° = −30°, so steeper negative angles are raised to −30°.
                double hulp2 = 0.5*Math.Atan(localTanPhi/factorFo) - (Math.PI/4.0);
                if (bottomAngle <= hulp2)
                {
                    bottomAngle = hulp2;
                }
                double tanAlfa = Math.Tan(bottomAngle);
                double d;
                arcLength = slidingCurve.Slices[i].ArcLength;
                d = localCohesion + (slidingCurve.Slices[i].EffectiveStress * localTanPhi);
                resistingMoment += arcLength*d/(1+((tanAlfa*localTanPhi) / factorFo));
                // The normal stress comes from the same relation solved for σ, and the shear is
                // the mobilized strength. Example: F 1, σ' 20, c 0 and tan α 0 give σ = 20.
                sigma = ((factorFo*slidingCurve.Slices[i].EffectiveStress) - (localCohesion*tanAlfa)) / (factorFo + (localTanPhi*tanAlfa));
                slidingCurve.Slices[i].NormalStress = sigma;
                slidingCurve.Slices[i].ShearStress = (localCohesion + (sigma*localTanPhi))/factorFo;
            }

            resistingMoment = resistingMoment*radius;
            return resistingMoment;
        } // GetResistingMoment

        /// <summary>
        /// Sets vertical equilibrium.
        /// </summary>
        /// <param name="slidingCurve">The sliding curve object (that may or may not be dual circle).</param>
        /// <param name="relaxationFactor">The relaxation factor (Default is 0,7).</param>
        public double LiftMethode(SlidingDualCircle slidingCurve, double relaxationFactor)
        {
            resistingMoment = 0;
            // Starts from the inherited start value. Each outer pass recomputes resistance with
            // the trial factor and adjusts the bar force level in an inner loop, then sets fo to
            // resisting force over absolute driving force until fo moves by less than 0.001 or a
            // stop condition is met.
            double fo = StartValueSafetyFactor;
            bool ready = false;
            int iter = 0;
            int iter2 = 0;
            double thickness;
            // The bar thickness is taken at the bar end on the passive side: the right edge of
            // slice LeftNumber when reversed, otherwise the left edge of slice RightNumber.
            if (reverseGeom)
            {
                thickness = slidingCurve.Slices[slidingCurve.LeftNumber].TopRight.Y -
                            slidingCurve.Slices[slidingCurve.LeftNumber].BottomRight.Y;
            }
            else
            {
                thickness = slidingCurve.Slices[slidingCurve.RightNumber].TopLeft.Y -
                            slidingCurve.Slices[slidingCurve.RightNumber].BottomLeft.Y;
            }
            // Horizontal forces start acting a third of the thickness above the tangent line. The
            // radius minus that height is the distance from a centre to the force line, so
            // dividing a moment by it gives the equivalent horizontal force. Example: thickness 3
            // and radLeft 7 give lever 1 and newRadiusLeft 6.
            double tol = (1.0/3.0)*thickness;
            double lever = tol;
            double newRadiusLeft = radLeft - lever;
            double newRadiusRight = radRight - tol;
            drivingMoment = (totDrivingLeft/newRadiusLeft) + (totDrivingRight/newRadiusRight);

            // Please take care for this sign. Drivingmoment is most of times negative!!!!
            double freewaterForce;
            // Depends on the ordered centres, so PrepareCalculation must already have run.
            freewaterForce = DetermineResultingHorizontalWaterForce(slidingCurve);

            // Determine drivingMoment.
            drivingMoment = (totDrivingLeft/newRadiusLeft) + (totDrivingRight/newRadiusRight);
            drivingMoment = drivingMoment + freewaterForce;
            // A near-zero driving force skips the iteration, and the result then becomes the
            // aborted factor.
            if (Math.Abs(drivingMoment) < 0.001)
            {
                ready = true;
            }

            // Determine moment around the tangent line caused by the water pore pressures
            double moWLeft = Math.Abs(DetermineWaterMomentOnActiveBarAroundGivenRotationalPoint(zTangent));
            double moWRight = Math.Abs(DetermineWaterMomentOnPassiveBarAroundGivenRotationalPoint(zTangent));

            double area;
            double factor2;
            bool loopMechanism;
            double div;

            if (!ready)
            {
                do
                {
                    iter = iter + 1;
                    // area holds this pass's trial factor.
                    area = fo;
                    resistingMoment = 0;
                    double a, b, c;
                    // a and b are the unfactored, radius-scaled resisting moments of the left and
                    // right circle slices; c is the unfactored bar strength between them.
                    a = GetResistingMoment(slidingCurve, 0, slidingCurve.LeftNumber, radLeft, area);
                    b = GetResistingMoment(slidingCurve, slidingCurve.RightNumber, slidingCurve.Slices.Count - 1,
                                    radRight, area);
                    c = GetHorResistingForce(slidingCurve, slidingCurve.LeftNumber + 1, slidingCurve.RightNumber - 1,
                                           area);

                    // iter2 is reset on each outer pass, so the check after the loop sees only the
                    // last pass's count.
                    iter2 = 0;
                    // factor2 is the active side's net force and div the passive side's; the inner
                    // loop runs only when both are positive.
                    if (!reverseGeom)
                    {
                        factor2 = (Math.Abs(totDrivingLeft) - Math.Abs(a/area))/newRadiusLeft;
                        div = (Math.Abs(totDrivingRight) - Math.Abs(b/area))/newRadiusRight;
                    }
                    else
                    {
                        factor2 = (Math.Abs(totDrivingRight) - Math.Abs(b/area))/newRadiusRight;
                        div = (Math.Abs(totDrivingLeft) - Math.Abs(a/area))/newRadiusLeft;
                    }

                    if (factor2 > 0 && div > 0)
                    {
                        do
                        {
                            if (!reverseGeom)
                            {
                                // The active side uses the iterated lever, while the passive side
                                // keeps a third of the thickness.
                                newRadiusLeft = radLeft - lever;
                                newRadiusRight = radRight - tol;

                                factor2 = (Math.Abs(totDrivingLeft) - Math.Abs(a/area))/newRadiusLeft;
                                div = (Math.Abs(totDrivingRight) - Math.Abs(b/area))/newRadiusRight;
                                activeDrivingMoment = totDrivingLeft;
                                activeResistingMoment = a;
                                passiveDrivingMoment = totDrivingRight;
                                passiveResistingMoment = b;
                            }
                            else
                            {
                                newRadiusLeft = radLeft - tol;
                                newRadiusRight = radRight - lever;

                                factor2 = (Math.Abs(totDrivingRight) - Math.Abs(b/area))/newRadiusRight;
                                div = (Math.Abs(totDrivingLeft) - Math.Abs(a/area))/newRadiusLeft;
                                activeDrivingMoment = totDrivingRight;
                                activeResistingMoment = b;
                                passiveDrivingMoment = totDrivingLeft;
                                passiveResistingMoment = a;
                            }
                            double e = lever;
                            // The new lever comes from the passive-to-active net force ratio
                            // corrected by the water moments, then is relaxed toward that value.
                            // Example: old lever 1, raw value 2 and relaxation 0.7 give 1.7.
                            lever = (1.0/3.0)*((div + moWRight - moWLeft)/factor2)*thickness;
                            lever = e + relaxationFactor*(lever - e);
                            // Converged once the relaxed lever moves by less than 0.001; otherwise
                            // the loop stops at CMaxIterUpliftEquilibrium passes.
                            loopMechanism = Math.Abs(lever - e) < 0.001;
                            iter2 = iter2 + 1;
                        } while (!(loopMechanism || iter2 >= Constants.CMaxIterUpliftEquilibrium));
                    }

                    // The radii here are those set at the start of the last inner pass.
                    drivingMoment = (totDrivingLeft/newRadiusLeft) + (totDrivingRight/newRadiusRight);
                    drivingMoment = drivingMoment + freewaterForce;
                    // Resisting moments become forces on the same reduced radii, and the bar
                    // strength is added, all unfactored, so dividing by the driving force yields
                    // the next trial factor directly.
                    resistingMoment = (Math.Abs(a)/newRadiusLeft) + (Math.Abs(b)/newRadiusRight) + Math.Abs(c);

                    if (reverseGeom)
                    {
                        // Passive forces add the factored resistance and active forces subtract
                        // it.
                        passiveForce = (Math.Abs(totDrivingLeft) + Math.Abs(a/area))/newRadiusLeft;
                        activeForce = (Math.Abs(totDrivingRight) - Math.Abs(b/area))/newRadiusRight;

                        activeDrivingMoment = totDrivingRight;
                        activeResistingMoment = b;
                        passiveDrivingMoment = totDrivingLeft;
                        passiveResistingMoment = a;
                    }
                    else
                    {
                        activeForce = (Math.Abs(totDrivingLeft) - (Math.Abs(a))/area)/newRadiusLeft;
                        passiveForce = (Math.Abs(totDrivingRight) + Math.Abs(b/area))/newRadiusRight;

                        activeDrivingMoment = totDrivingLeft;
                        activeResistingMoment = a;
                        passiveDrivingMoment = totDrivingRight;
                        passiveResistingMoment = b;
                    }
                    horForce = c/area;
                    // The first pass writes the curve's initial-force members and
                    // resistingMoment0; later passes write the final members, which this call does
                    // not touch if the first pass already stops.
                    if (iter == 1)
                    {
                        slidingCurve.ActiveForce0 = activeForce;
                        slidingCurve.PassiveForce0 = passiveForce;
                        slidingCurve.HorizontalForce0 = horForce;
                        resistingMoment0 = resistingMoment;
                    }
                    else
                    {
                        slidingCurve.ActiveForce = activeForce;
                        slidingCurve.PassiveForce = passiveForce;
                        slidingCurve.HorizontalForce = horForce;
                        slidingCurve.DrivingMomentActive = activeDrivingMoment;
                        slidingCurve.DrivingMomentPassive = passiveDrivingMoment;
                        slidingCurve.ResistingMomentActive = activeResistingMoment;
                        slidingCurve.ResistingMomentPassive = passiveResistingMoment;
                    }

                    // Example: resistance 150 and driving force -100 give fo 1.5.
                    fo = resistingMoment/Math.Abs(drivingMoment);

                    if (Math.Abs(fo - area) < 0.001)
                    {
                        ready = true;
                    }

                    // Hard cap on outer passes. A run that stops here makes iter at least 16, and
                    // the result becomes 1001 below.
                    if (iter > Constants.CMaxIter)
                    {
                        ready = true;
                    }

                    // A near-zero resistance or factor also stops the loop and is reported as
                    // aborted below.
                    if (Math.Abs(resistingMoment) < 0.001)
                    {
                        ready = true;
                    }

                    if (fo < 0.001)
                    {
                        ready = true;
                    }
                } while (!ready);
            }

            // fo is the answer unless an abort check below replaces it with AbortedSafetyFactor
            // and logs a translated message.
            double sigma = fo;
            // The checks run in order: near-zero driving force first, then the inner cap, then the
            // outer cap, otherwise near-zero resistance or factor; both caps log when both are
            // reached.
            if (Math.Abs(drivingMoment) < 0.001)
            {
                sigma = AbortedSafetyFactor;
                string message = LocalizationManager.GetTranslatedText(typeof(UpliftVanCalculation),
                                                                       "DrivingMomentTooSmall");
                string logMessage = string.Format(message, slidingCurve);
                LogManager.Add(new LogMessage(LogMessageType.Aborted, this, logMessage));
            }
            else
            {
                // Uses only the inner count of the last outer pass.
                if (iter2 >= Constants.CMaxIterUpliftEquilibrium)
                {
                    sigma = AbortedSafetyFactor;
                    string message = LocalizationManager.GetTranslatedText(typeof(UpliftVanCalculation),
                                                                           "MaximumNumberOfIterationsIsReachedForMomentEquilibrium");
                    string logMessage = string.Format(message, 15, slidingCurve);
                    LogManager.Add(new LogMessage(LogMessageType.Aborted, this, logMessage));
                }
                if (iter > Constants.CMaxIter)
                {
                    sigma = AbortedSafetyFactor;
                    string message = LocalizationManager.GetTranslatedText(typeof(UpliftVanCalculation),
                                                                           "MaximumNumberOfIterationsIsReached");
                    string logMessage = string.Format(message, 15, slidingCurve);
                    LogManager.Add(new LogMessage(LogMessageType.Aborted, this, logMessage));
                }
                else if (Math.Abs(resistingMoment) < 0.001 || fo < 0.001)
                {
                    sigma = AbortedSafetyFactor;
                    string message = LocalizationManager.GetTranslatedText(typeof(UpliftVanCalculation),
                                                                           "ResistingMomentTooSmall");
                    string logMessage = string.Format(message, slidingCurve);
                    LogManager.Add(new LogMessage(LogMessageType.Aborted, this, logMessage));
                }
            }

            return sigma;
        } // LiftMethode()

        /// <summary>
        /// The driving moments must come first, because they set the totals and reverseGeom that
        /// LiftMethode reads; the factor is also stored on the curve.
        /// </summary>
        private double GetStabilityFactor(SlidingDualCircle slidingCurve)
        {
            // Get moments.
            DetermineDrivingMoments(slidingCurve);

            // Calculate safety factor.
            slidingCurve.SafetyFactor = LiftMethode(slidingCurve, Constants.RelaxationFactorUpliftMomentEquilibrium);
            return slidingCurve.SafetyFactor;
        } // GetStabilityFactor()

        private double GetActiveRadius()
        {
            // An absolute distance, unlike the signed radLeft and radRight. Example: centre z 5
            // and tangent -2 give 7.
            double radius = Math.Abs(ZActiveCentre - ZTangent);
            return (radius);
        }

        private double GetPassiveRadius()
        {
            double radius = Math.Abs(ZPassiveCentre - ZTangent);
            return (radius);
        }

        #endregion Moments / Forces Methods
    } // public class UpliftVanCalculation
} // namespace Quarovan.WTIStability.Calculation
