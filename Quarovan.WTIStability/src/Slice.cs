/*
 * Describes one vertical slice of a sliding soil mass: its four corner points, the soil and pore
 * pressure values assigned to it, and the forces found while solving at a trial safety factor.
 * Centre heights, edge angles, width and base length are recomputed from the corners on each read.
 * The Determine methods share the result fields. DetermineResultantNorm and
 * DetermineResultantMoment fill resultantNorm and resultantMoment, and
 * DetermineSliceForcesAndSlopes turns these and the left interslice force into resultantAngle,
 * resultantForce and the right-side force. DetermineInterSliceForces carries an interslice force
 * across the slice, GetVectors draws the forces as a chained force polygon, and CompareTo orders
 * slices from left to right.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.Units;
using System.Xml.Serialization;

namespace Quarovan.WTIStability
{
    [Serializable]
    public class Slice : IComparable<Slice>
    {
        /// <summary>
        /// Threshold below which the horizontal force sum in DetermineSliceForcesAndSlopes counts
        /// as zero; it is also subtracted from π/2 so the fallback angle stays just under vertical.
        /// </summary>
        const double CAlmostZero = 0.0000001; // een evaluatiewaarde bij nul
        /// <summary>
        /// Multiplying a degree value by this gives radians, e.g. Phi 30 becomes 30·π/180 ≈ 0.5236;
        /// Phi stays in degrees and is converted only inside the Determine methods.
        /// </summary>
        const double CDegreeToRad = 2.0 * Math.PI / 360.0;

        private double cohesion;
        private double degreeofConsolidationPorePressure;
        private double porePressureDueToDegreeOfConsolidationLoad;
        private double dilatancy;
        private double effectiveStress;
        private double excessPorePressure;
        private double externalLoad;
        private double hPoreOnSurface;
        private double horizontalQuakeforce;
        private double hydrostaticPorePressure;
        private int index;
        private double leftForce;        // interslice force crest side
        private double leftForceAngle;
        private double loadStress;
        private double normalStress;
        private double oCR;
        private double pGrens;
        private double pOP;
        private double phi;
        private double piezometricPorePressure;
        private double poreOnSurface;
        private double resultantAngle;   // resultant of forces on the slice as a result of the solving routines
        private double resultantForce;
        private double resultantMoment;  // resultant of moments on the slice as a result if the solving routines
        private double resultantNorm;    // resultant of forces perpendicular to slope: a result of the solving routines, used for interslice forces
        private double rightForce;       // interslice force foot side
        private double rightForceAngle;
        private double shearStress;
        private double sigmaSoilQuake;
        private SlidingCurve slidingCurve;
        private double soilStress;
        private double temploadStress;
        /// <summary>
        /// Trial safety factor: every Determine method divides tan(Phi) by it, and
        /// DetermineResultantNorm also divides the cohesion by it, so it must be nonzero before any
        /// of them is called.
        /// </summary>
        private double tmpSafety;
        private double totalPorePressure;
        private double totalStress;
        private double vPoreOnSurface;
        private double weight;
        private double zwaartepunt;
        /// <summary>
        /// Corners start as new points so the derived geometry properties can be read before real
        /// corners are assigned.
        /// </summary>
        private Point2D bottomLeft = new Point2D();
        private Point2D bottomRight = new Point2D();
        /// <summary>
        /// Force heights start as NaN; a Determine call that reads one before it has been set
        /// produces NaN results.
        /// </summary>
        private double leftForceY = double.NaN;
        private double rightForceY = double.NaN;
        private Point2D topLeft = new Point2D();
        private Point2D topRight = new Point2D();

        [UnitAttribute(UnitType.Stress)]
        public double POP
        {
            get { return pOP; }
            set { pOP = value; }
        }
        [UnitAttribute(UnitType.Stress)]
        public double PGrens
        {
            get { return pGrens; }
            set { pGrens = value; }
        }

        [UnitAttribute(UnitType.Fraction)]
        public double OCR
        {
            get { return oCR; }
            set { oCR = value; }
        }

        public double ResultantForce
        {
            get { return resultantForce; }
            set { resultantForce = value; }
        }

        public double ResultantMoment
        {
            get { return resultantMoment; }
            set { resultantMoment = value; }
        }

        public double TmpSafety
        {
            get { return tmpSafety; }
            set { tmpSafety = value; }
        }

        /// <summary>
        /// Written by DetermineSliceForcesAndSlopes and read by DetermineResultantForce and
        /// DetermineInterSliceForces; the value is in radians.
        /// </summary>
        public double ResultantAngle
        {
            get { return resultantAngle; }
            set { resultantAngle = value; }
        }
        #region Properties


        #region IName Members

        public string Name
        {
            // Index is zero-based, so Index 0 is shown as "Slice 1".
            get { return "Slice " + (Index + 1); } 
        }

        #endregion

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public Point2D TopLeft
        {
            get { return topLeft; }
            set { topLeft = value; }
        }

        public Point2D TopRight
        {
            get { return topRight; }
            set { topRight = value; }
        }

        public Point2D BottomLeft
        {
            get { return bottomLeft; }
            set { bottomLeft = value; }
        }

        public Point2D BottomRight
        {
            get { return bottomRight; }
            set { bottomRight = value; }
        }


        
        [UnitAttribute(UnitType.Length)]
        public double XCenter
        {
            // Midpoint of the base in X, taken from the bottom corners only.
            get { return (BottomLeft.X + BottomRight.X) / 2;}
        }

        
        [UnitAttribute(UnitType.Height)]
        public double ZCenterTop
        {
            get { return (TopLeft.Y + TopRight.Y)/2; }
        }

        
        [UnitAttribute(UnitType.Height)]
        public double ZCenterBottom
        {
            get { return (BottomLeft.Y + BottomRight.Y)/2; }
        }

        
        [UnitAttribute(UnitType.StrengthAngle, GeometryAngleUnit.Radian)]
        public double TopAngle
        {
            get
            {
                // A zero-width top always returns π/2; Atan2 alone would give -π/2 for a falling
                // edge and 0 when both points coincide.
                if (TopRight.X == TopLeft.X)
                {
                    return Math.PI / 2;
                }
                return Math.Atan2(TopRight.Y - TopLeft.Y, TopRight.X - TopLeft.X);
            }
        }

        [UnitAttribute(UnitType.StrengthAngle, GeometryAngleUnit.Radian)]
        public double BottomAngle
        {
            get
            {
                // Same vertical-edge rule as TopAngle; otherwise positive when the base rises to
                // the right, e.g. rise 1 over run 1 gives π/4.
                if (BottomRight.X == BottomLeft.X)
                {
                    return Math.PI / 2;
                }
                return Math.Atan2(BottomRight.Y - BottomLeft.Y, BottomRight.X - BottomLeft.X);
            }
        }

        [UnitAttribute(UnitType.Length)]
        public double ArcLength
        {
            get
            {
                // Combines the base rise with the top Width, so it is the base length only when
                // top and bottom corners share X coordinates; e.g. rise 4 and width 3 give 5.
                return Math.Sqrt(BottomIncrement * BottomIncrement + this.Width * this.Width);
            }
        }

        [UnitAttribute(UnitType.Length)]
        public double Width
        {
            // The absolute value keeps the width positive even when the corners are swapped; a
            // zero width makes the Determine methods divide by zero.
            get { return Math.Abs(TopRight.X - TopLeft.X); }
        }

        /// <summary>
        /// Phi is in degrees here, limited to 0 to 90; the solver converts it with CDegreeToRad.
        /// </summary>
        [Minimum(0.0,true,.000001), Maximum(90.0,true,.000001)]
        [UnitAttribute(UnitType.StrengthAngle)]
        public double Phi
        {
            get { return phi; }
            set { phi = value; }
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double Cohesion
        {
            get { return cohesion; }
            set { cohesion = value; }
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double ShearStress
        {
            get { return shearStress; }
            set
            { 
                shearStress = value;
            }
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.ForceWidth)]
        public double Weight
        {
            get { return weight; }
            set
            { 
                weight = value;
            }
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double TotalPorePressure
        {
            get { return totalPorePressure; }
            set { totalPorePressure = value; }
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double EffectiveStress
        {
            get { return effectiveStress; }
            set { effectiveStress = value;}
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double HydrostaticPorePressure
        {
            get { return hydrostaticPorePressure; }
            set
            { 
                hydrostaticPorePressure = value;
            }
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double PiezometricPorePressure
        {
            get { return piezometricPorePressure; }
            set { piezometricPorePressure = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double ExcessPorePressure
        {
            get { return excessPorePressure; }
            set { excessPorePressure = value; }
        }

        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double DegreeofConsolidationPorePressure
        {
            get { return degreeofConsolidationPorePressure; }
            set { degreeofConsolidationPorePressure = value; }
        }
        [Minimum(-1e7, true, .000001), Maximum(1e7, true, .000001)]
        [UnitAttribute(UnitType.Stress)]
        public double PorePressureDueToDegreeOfConsolidationLoad
        {
            get { return porePressureDueToDegreeOfConsolidationLoad; }
            set { porePressureDueToDegreeOfConsolidationLoad = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double LoadStress
        {
            get { return loadStress; }
            set { loadStress = value; }
        }

        public double TempLoadStress
        {
            get { return temploadStress; }
            set { temploadStress = value; }
        }

        public double SoilStress 
        {
            get { return soilStress; }
            set { soilStress = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double TotalStress
        {
            get { return totalStress; }
            set { totalStress = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double PoreOnSurface 
        {
            get { return poreOnSurface; }
            set { poreOnSurface = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double VPoreOnSurface
        {
            get { return vPoreOnSurface; }
            set { vPoreOnSurface = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double HPoreOnSurface
        {
            get { return hPoreOnSurface; }
            set { hPoreOnSurface = value; }
        }

        [UnitAttribute(UnitType.ForceWidth)]
        public double ExternalLoad
        {
            get { return externalLoad; }
            set { externalLoad = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double SigmaSoilQuake
        {
            get { return sigmaSoilQuake; }
            set { sigmaSoilQuake = value; }
        }

        [UnitAttribute(UnitType.Stress)]
        public double NormalStress
        {
            get { return normalStress; }
            set { normalStress = value; }
        }

        /// <summary>
        /// Both DetermineSliceForcesAndSlopes and DetermineInterSliceForces start from this value,
        /// so it must be set before either is called.
        /// </summary>
        [UnitAttribute(UnitType.Stress)]
        public double LeftForce
        {
            get { return leftForce; }
            set { leftForce = value; }
        }

        [UnitAttribute(UnitType.Height)]
        public double LeftForceY
        {
            get { return leftForceY; }
            set { leftForceY = value; }
        }
        [UnitAttribute(UnitType.Height)]
        public double RightForceY
        {
            get { return rightForceY; }
            set { rightForceY = value; }
        }
        [UnitAttribute(UnitType.Stress)]
        public double RightForce
        {
            get { return rightForce; }
            set { rightForce = value; }
        }

        [UnitAttribute(UnitType.StrengthAngle)]
        public double LeftForceAngle
        {
            get { return leftForceAngle; }
            set { leftForceAngle = value; }
        }
        
        [UnitAttribute(UnitType.SlopeAngle)]
        public double RightForceAngle
        {
            get { return rightForceAngle; }
            set { rightForceAngle = value; }
        }
        
        [UnitAttribute(UnitType.SlopeAngle)]
        public double Dilatancy 
        {
            get { return dilatancy; }
            set { dilatancy = value; }
        }

        /// <summary>
        /// Left out of the XML output, so the curve reference is not written into the slice's XML.
        /// </summary>
        [XmlIgnore]
        public SlidingCurve SlidingCurve
        {
            get { return slidingCurve; }
            set { slidingCurve = value; }
        }

        public override string ToString()
        {
            // Shows the top X range with three decimals, e.g. "2.000 - 4.500".
            return string.Format("{0:F3} - {1:F3}",TopLeft.X,TopRight.X);
        }

        #endregion Properties



        /// <summary>
        /// The colours in which the force vectors of GetVectors are drawn, in its order: water,
        /// loads, shear, normal and interslice forces.
        /// </summary>
        public static Color WaterColor
        {
            get { return Color.Blue; }
        }

        public static Color LoadsColor
        {
            get { return Color.Red; }
        }

        public static Color ShearColor
        {
            get { return Color.Green; }
        }

        public static Color NormalColor
        {
            get { return Color.Magenta; }
        }

        public static Color IntersliceColor
        {
            get { return Color.DarkOrange; }
        }

        /// <summary>
        /// Both ref lists are replaced by new lists, so anything passed in is discarded. Five
        /// segments and five descriptions are added in the same order, so index i of one describes
        /// index i of the other, and each segment starts where the previous one ends.
        /// </summary>
        public void GetVectors(ref List<Point2D[]> vectors, ref List<string> descriptions)
        {
            vectors = new List<Point2D[]>();
            descriptions = new List<string>();

            // establish left point
            Point2D vector0 = new Point2D(BottomLeft.X,BottomLeft.Y);

            // establish right point
            double vector1r;
            vector1r = Math.Sqrt(VPoreOnSurface * VPoreOnSurface + HPoreOnSurface * HPoreOnSurface);
            // The water force points perpendicular to the top surface into the slice; for a flat
            // top (TopAngle 0) the segment goes straight down by its magnitude.
            Point2D vector1 = new Point2D(vector0.X + vector1r * Math.Sin(TopAngle), vector0.Y - vector1r*Math.Cos(TopAngle));

            // add to list
            vectors.Add(new Point2D[] { vector0, vector1 });

            // add description
            descriptions.Add("Water force [" + UnitsManager.GetUserUnitString(UnitType.Moment) + "] = " + UnitsManager.GetUserValue(UnitType.Moment, vector1r).ToString("F3"));

            // Vertical load made of weight, external load and quake stress times width, drawn
            // straight down.
            double forceGravity = Weight + ExternalLoad + SigmaSoilQuake * Width;

            // establish right point
            Point2D vector4 = new Point2D(vector1.X, vector1.Y - forceGravity);

            // add to list
            vectors.Add(new Point2D[] { vector1, vector4 });

            // add description
            descriptions.Add("Loads [" + UnitsManager.GetUserUnitString(UnitType.Moment) + "] = " + UnitsManager.GetUserValue(UnitType.Moment, forceGravity).ToString("F3"));


            // left point
            double cutForce=ShearStress * ArcLength;
            int signcorrection = 1;
            // Shear runs back along the base direction; with BottomAngle 0 it points in -X by
            // ShearStress·ArcLength.
            Point2D vector5 = new Point2D(vector4.X - signcorrection * cutForce * Math.Cos(BottomAngle), vector4.Y - signcorrection * cutForce * Math.Sin(BottomAngle));

            // add to list
            vectors.Add(new Point2D[] { vector4, vector5 });

            // add description
            descriptions.Add("Shear force [" + UnitsManager.GetUserUnitString(UnitType.Moment) + "] = " + UnitsManager.GetUserValue(UnitType.Moment, cutForce).ToString("F3"));

            // right point
            double normalWaterForce = (TotalPorePressure + NormalStress) * ArcLength;
            // The normal segment is perpendicular to the base, with length pore pressure plus
            // normal stress times ArcLength, and it points up for a horizontal base.
            Point2D vector2 = new Point2D(vector5.X - normalWaterForce * Math.Sin(BottomAngle), vector5.Y + normalWaterForce * Math.Cos(BottomAngle));

            // add to list
            vectors.Add(new Point2D[] { vector5, vector2 });

            // add description
            descriptions.Add("Normal force on bottom [" + UnitsManager.GetUserUnitString(UnitType.Stress) + "] = " + UnitsManager.GetUserValue(UnitType.Stress, normalWaterForce).ToString("F3"));

            // right point
            double isf = LeftForce - RightForce;
            signcorrection = 1;
            // Net interslice force, LeftForce minus RightForce, drawn along the negated left
            // angle; equal left and right forces give a zero-length segment.
            Point2D vector3 = new Point2D(vector2.X + signcorrection * isf * Math.Cos(-LeftForceAngle), vector2.Y + signcorrection * isf * Math.Sin(-LeftForceAngle));

            // add to list
            vectors.Add(new Point2D[] { vector2, vector3 });

            // add description
            descriptions.Add("Interslice forces [" + UnitsManager.GetUserUnitString(UnitType.Moment) + "] = " + UnitsManager.GetUserValue(UnitType.Moment, isf).ToString("F3"));
        }

        /// <summary>
        /// Right force is the left force plus the resultant, and its height comes from moment
        /// balance about ZCenterBottom. Example: angle 0, leftForce 10, resultantForce 5,
        /// resultantMoment 0 and leftForceY 2 above the base centre give rightForce 15 and
        /// rightForceY = 10·2/15 ≈ 1.333 above ZCenterBottom. A rightForce of zero or a zero
        /// cos(resultantAngle) divides by zero.
        /// </summary>
        public void DetermineInterSliceForces()
        {
            rightForce = leftForce + resultantForce;
            rightForceY = (resultantMoment + leftForce * Math.Cos(resultantAngle) * (leftForceY - ZCenterBottom) - (leftForce + rightForce) * Math.Sin(resultantAngle) * Width / 2) / rightForce / Math.Cos(resultantAngle) + ZCenterBottom;
            rightForceAngle = resultantAngle;
        }

        /// <summary>
        /// Call after DetermineResultantNorm and DetermineResultantMoment, with LeftForce,
        /// LeftForceAngle, LeftForceY and rightForceY set. It produces resultantAngle,
        /// resultantForce (through DetermineResultantForce), rightForceAngle and rightForce.
        /// </summary>
        public void DetermineSliceForcesAndSlopes()
        {
            double lefsno;
            double leftForceAngleSpencer;
            // Friction mobilised at the trial factor: Phi 30° with tmpSafety 1.5 gives
            // atan(0.5774/1.5) ≈ 21.05°.
            double mobilisedPhi = Math.Atan(Math.Tan(Phi*CDegreeToRad)/tmpSafety);

            // On entry rightForceY is multiplied by the right edge height, so it acts as a
            // fraction of that height; the base slope term turns the result into an offset from
            // the base centre.
            double bsno = (rightForceY) * (topRight.Y - bottomRight.Y) - Math.Tan(-BottomAngle) * Width / 2.0;
            // rightForceY now holds an absolute height, so a repeated call without resetting it
            // would treat that height as a fraction.
            rightForceY = bsno + ZCenterBottom;
            // bsno becomes the angle of the line from the base centre to the right force point,
            // measured over half the width.
            bsno = Math.Atan(bsno / Width * 2.0);
            // Same construction for the left force point, from LeftForceY.
            leftForceAngleSpencer = Math.Atan((LeftForceY - ZCenterBottom) / Width * 2.0);
            // resultantAngle serves as scratch across these three lines: first the moment left
            // after the interslice contributions, then that moment scaled by resultantNorm, and
            // finally the resultant's direction.
            resultantAngle = ResultantMoment / Width * 2.0 - LeftForce * (Math.Sin(LeftForceAngle + bsno) / Math.Cos(bsno) + Math.Sin(LeftForceAngle - leftForceAngleSpencer) / Math.Cos(leftForceAngleSpencer));
            resultantAngle = (resultantAngle / resultantNorm) * Math.Cos(bsno) / Math.Cos(-BottomAngle - mobilisedPhi + bsno);
            // ResultantAngle here reads the scratch value just stored in the field, not an earlier
            // angle.
            resultantAngle = (-BottomAngle - mobilisedPhi) - Math.Atan(Math.Tan(-BottomAngle - mobilisedPhi + bsno) - ResultantAngle);
            DetermineResultantForce();
            // rightForceAngle first holds the horizontal sum of the left and resultant force
            // components; its arctangent against the vertical sum gives the direction of the right
            // force.
            rightForceAngle = LeftForce * Math.Cos(LeftForceAngle) + resultantForce * Math.Cos(resultantAngle);
            if (Math.Abs(rightForceAngle) > CAlmostZero)
            { // preventing division by zero:
                rightForceAngle = Math.Atan((LeftForce * Math.Sin(LeftForceAngle) + resultantForce * Math.Sin(resultantAngle)) / rightForceAngle);
            }
            else
            {
                // A horizontal sum within CAlmostZero, of either sign, is treated as a
                // near-vertical force instead of being divided by.
                rightForceAngle = Math.PI / 2.0 - CAlmostZero;
            }
                lefsno = Math.Cos(LeftForceAngle - rightForceAngle);
            // The right force is the left force and the resultant projected onto the new right
            // force direction.
            rightForce = LeftForce * lefsno + resultantForce * Math.Cos(resultantAngle - rightForceAngle);
        }

        /// <summary>
        /// Stores its result in resultantNorm, which DetermineResultantForce and
        /// DetermineSliceForcesAndSlopes read. It combines surface water over the top length, the
        /// vertical load, the horizontal quake force, cohesion reduced by tmpSafety and pore
        /// pressure over the base, each projected with the mobilised friction angle.
        /// </summary>
        public void DetermineResultantNorm()
        { //Bepaling resultante normaalkracht in de lamel
            double bsno = Weight + ExternalLoad + SigmaSoilQuake * Width;
            // Width / cos(TopAngle) is the top edge length; e.g. PoreOnSurface 10, width 2 and a
            // flat top give 20.
            double danz = PoreOnSurface * Width / Math.Cos(-TopAngle);
            double mobilisedPhi = Math.Atan(Math.Tan(Phi * CDegreeToRad) / tmpSafety);
            resultantNorm = danz * Math.Sin(-BottomAngle + TopAngle - mobilisedPhi) + bsno * Math.Sin(-BottomAngle - mobilisedPhi) + horizontalQuakeforce * Math.Cos(-BottomAngle - mobilisedPhi) - Cohesion * ArcLength / tmpSafety * Math.Cos(mobilisedPhi) + TotalPorePressure * ArcLength * Math.Sin(mobilisedPhi);
        }

        public void DetermineResultantForce()
        {
            double mobilisedPhi = Math.Atan(Math.Tan(Phi * CDegreeToRad) / tmpSafety);
            // Uses whatever resultantAngle is stored at the time; as the cosine argument nears
            // ±π/2 the result grows without bound.
            resultantForce = resultantNorm / Math.Cos(-BottomAngle - mobilisedPhi - resultantAngle);
        }

        public void DetermineResultantMoment()
        {
            // Moments are taken about the base centre height: the horizontal quake force acts at
            // zwaartepunt height and the horizontal surface water acts at the top centre height.
            resultantMoment = horizontalQuakeforce * (zwaartepunt - ZCenterBottom) + hPoreOnSurface * (ZCenterTop - ZCenterBottom);
        }

        public int CompareTo(Slice other)
        {
            // Orders by TopLeft.X ascending, so sorting a slice list runs from left to right; a
            // null other throws NullReferenceException.
            return TopLeft.X.CompareTo(other.TopLeft.X);
        }

        private double BottomIncrement
        {
            // Signed base rise; its sign does not matter in ArcLength, where it is squared.
            get { return BottomRight.Y - BottomLeft.Y; }
        }
    }
}
