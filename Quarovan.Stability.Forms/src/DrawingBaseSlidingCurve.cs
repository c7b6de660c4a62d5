/*
 * Renders one sliding curve in 3D: optional subclass extras, stress bars along each slice base,
 * then slice outlines and fills, plus 2D labels for the safety factor and for the hovered or
 * selected slice. SetDataObject must run before drawing, because it binds the curve and creates
 * the shared points buffer that DrawStresses and DrawSlices clear and refill for each slice.
 * CheckHitForSelection stores the slice under the cursor in hoveredSliceIndex. The
 * selection-changed handler promotes that index to selectedSliceIndex, which DrawSlices and
 * DrawLabel use for highlighting. The constructor subscribes to the global selection event and
 * Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Language;
using Quarovan.WTIStability;
using Point = System.Drawing.Point;

namespace Quarovan.Stability.Forms
{
    public class DrawingBaseSlidingCurve : DrawingObject, IDisposable
    {
        /// <summary>
        /// Must be bound through SetDataObject before any drawing, label or hit-test call, since
        /// all of them read it directly.
        /// </summary>
        protected SlidingCurve slidingCurve;
        /// <summary>
        /// Index of the slice under the cursor from the latest CheckHitForSelection, or -1 when
        /// that test missed.
        /// </summary>
        private int hoveredSliceIndex = -1;
        /// <summary>
        /// Index of the selected slice, or -1 for none; that slice is drawn with a 2-pixel white
        /// pen and left unfilled.
        /// </summary>
        private int selectedSliceIndex = -1;
        /// <summary>
        /// Scratch list reused for each polygon's corners; it is created in SetDataObject and
        /// cleared before every polygon is built.
        /// </summary>
        private List<Point3D> points;
  

        public DrawingBaseSlidingCurve()
        {
            Layer = 4;
            // Dispose removes the subscription when the view drops this drawing.
            DataEventPublisher.OnSelectionChanged += DataEventPublisher_OnSelectionChanged;
        }

        public void Dispose()
        {
            DataEventPublisher.OnSelectionChanged -= DataEventPublisher_OnSelectionChanged;
        }

        #region Overrriden methods

        public override object GetDataObject()
        {
            return slidingCurve;
        }

        /// <summary>
        /// Hook for subclasses to draw curve-specific geometry; Draw3D calls it before the stresses
        /// and slices are drawn.
        /// </summary>
        public virtual void DrawSpecifics(IProjection projection)
        {}

        /// <summary>
        /// For each slice, draws a quadrilateral that stands on the slice base, offset along the
        /// base's perpendicular by the chosen stress times 0.05. Nothing is drawn in CurveFlipped
        /// mode, and a slice with a zero-length base is skipped.
        /// </summary>
        public void DrawStresses(IProjection projection)
        {
            if (SlidingCurve.CurrentStressMode != StressMode.CurveFlipped)
            {
                Point3D bl = new Point3D();
                Point3D br = new Point3D();
                Point3D normaliseTo1 = new Point3D();
                Point3D normalisedToStressVector = new Point3D();
                // Scale from stress to drawing length: a stress of 100 yields a bar 5 units long.
                double tolengthofdrawnStressVector = 0.05;

                for (int j = 0; j < slidingCurve.Slices.Count; j++)
                {
                    Slice currentSlice = slidingCurve.Slices[j];
                    // Resets the shared buffer so this slice's polygon starts empty.
                    points.Clear();

                    DrawingSupport.ColorMaterial3D(Color.Black);
                    double stress = 0;
                    // A mode without a case here leaves stress at 0, which collapses the bar onto
                    // the base.
                    switch (SlidingCurve.CurrentStressMode)
                    {
                        case StressMode.TotalStress:
                            stress = currentSlice.TotalStress;
                            break;
                        case StressMode.EffectiveStress:
                            stress = currentSlice.EffectiveStress;
                            break;
                        case StressMode.ShearStress:
                            stress = currentSlice.ShearStress;
                            break;
                        case StressMode.HydrostaticPorePressure:
                            stress = currentSlice.HydrostaticPorePressure;
                            break;
                        case StressMode.PiezoMetricPorePressure:
                            stress = currentSlice.PiezometricPorePressure;
                            break;
                        case StressMode.TotalPorePressure:
                            stress = currentSlice.TotalPorePressure;
                            break;
                        case StressMode.DegreeOfConsolidationPorePressure:
                            stress = currentSlice.DegreeofConsolidationPorePressure;
                            break;
                    }
                    bl = new Point3D(currentSlice.BottomLeft.X, 0, currentSlice.BottomLeft.Y);
                    br = new Point3D(currentSlice.BottomRight.X, 0, currentSlice.BottomRight.Y);

                    // Rotates the base vector (br - bl) in the X/Z plane to get its perpendicular:
                    // bl = (0, 0) and br = (2, 0) in X/Z give (0, -2).
                    normaliseTo1.X = br.Z - bl.Z;
                    normaliseTo1.Z = bl.X - br.X;
                    // The perpendicular is as long as the base, so dividing by this length below
                    // gives a vector whose length is the stress.
                    double distance = Routines3D.Compute3DDistance(0, 0, 0, normaliseTo1.X, normaliseTo1.Y, normaliseTo1.Z);
                    // A slice whose bottom corners coincide has no direction to draw in, so it is
                    // skipped rather than divided by zero.
                    if (distance != 0)
                    {
                        // Continuing the example, stress 100 and distance 2 give (0, -100), and
                        // the 0.05 factor then moves the outer corners by -5 in Z.
                        normalisedToStressVector.X = normaliseTo1.X *stress/distance;
                        normalisedToStressVector.Z = normaliseTo1.Z * stress / distance;
                         
                        Point3D drawBl = new Point3D();
                        GetScaled3DPoint(projection,bl,ref drawBl);

                        // Corners go base-left, outer-left, outer-right, base-right, so the
                        // polygon runs round the bar without crossing itself.
                        points.Add(new Point3D(drawBl.X , drawBl.Y,drawBl.Z));

                        Point3D left = new Point3D();
                        left.X = bl.X + normalisedToStressVector.X*tolengthofdrawnStressVector;
                        left.Z = bl.Z + normalisedToStressVector.Z * tolengthofdrawnStressVector;
                        // The offset is added in model coordinates, before GetScaled3DPoint
                        // converts the corner.
                        GetScaled3DPoint(projection, left, ref left);
                        points.Add(new Point3D(left.X, left.Y, left.Z));

                        Point3D right = new Point3D();
                        right.X = br.X + normalisedToStressVector.X * tolengthofdrawnStressVector;
                        right.Z = br.Z + normalisedToStressVector.Z * tolengthofdrawnStressVector;
                        GetScaled3DPoint(projection, right, ref right);
                        points.Add(new Point3D(right.X, right.Y, right.Z));

                        // br is converted in place only now, after both offsets have been computed
                        // from its unscaled value.
                        GetScaled3DPoint(projection, br, ref br);
                        points.Add(new Point3D(br.X, br.Y, br.Z));

                        // The fill colour groups the modes: yellow for total stress, lime for
                        // effective and shear stress, cyan for every pore-pressure mode.
                        if (SlidingCurve.CurrentStressMode == StressMode.TotalStress)
                        {
                            DrawingSupport.ColorMaterial3D(Color.Yellow);
                        }
                        else if (SlidingCurve.CurrentStressMode == StressMode.EffectiveStress || SlidingCurve.CurrentStressMode == StressMode.ShearStress)
                        {
                            DrawingSupport.ColorMaterial3D(Color.Lime);
                        }
                        else if (SlidingCurve.CurrentStressMode == StressMode.HydrostaticPorePressure || SlidingCurve.CurrentStressMode == StressMode.PiezoMetricPorePressure || SlidingCurve.CurrentStressMode == StressMode.TotalPorePressure || SlidingCurve.CurrentStressMode == StressMode.DegreeOfConsolidationPorePressure)
                        {
                            DrawingSupport.ColorMaterial3D(Color.Cyan);
                        }

                        DrawingSupport.CreateConvexPolygonBox(points);

                        // Outlines the three sides other than the base in black; DrawSlices draws
                        // the base edge.
                        DrawingSupport.ColorMaterial3D(Color.Black);
                        DrawingSupport.Line3D(drawBl.X,drawBl.Y,drawBl.Z,left.X,left.Y,left.Z);
                        DrawingSupport.Line3D(left.X, left.Y, left.Z, right.X, right.Y, right.Z);
                        DrawingSupport.Line3D(right.X, right.Y, right.Z, br.X, br.Y, br.Z);
                    }
                }
            }
        }

        /// <summary>
        /// Binds the curve and allocates the points buffer, so it must come before Draw3D. The cast
        /// throws InvalidCastException for an argument that is not a SlidingCurve.
        /// </summary>
        public override void SetDataObject(object DataObject)
        {
            this.slidingCurve = (SlidingCurve)DataObject;
            points = new List<Point3D>();
        }

        /// <summary>
        /// Draw order is subclass extras, then stress bars with a 1-pixel black pen, then the
        /// slices, which set their own pen for each slice.
        /// </summary>
        public override void Draw3D(GraphicsInfo info)
        {
            DrawingSupport.SetIEPDraw3D(info.Graphics);
            DrawSpecifics(info.Projection);
            DrawingSupport.Pen3D(DashStyle.Solid,1,Color.Black);
            DrawStresses(info.Projection);

            DrawSlices(info.Projection);
        }

        /// <summary>
        /// Places the safety-factor label at the screen midpoint between the first slice's top-left
        /// corner and the last slice's top-right corner. It then adds a 1-based number label for
        /// the selected and hovered slices.
        /// </summary>
        public override void DrawLabel(GraphicsInfo info)
        {
            if (slidingCurve.Slices.Count > 0)
            {
                Point topLeft = info.Projection.ConvertToScreen(slidingCurve.Slices[0].TopLeft);
                Point topRight = info.Projection.ConvertToScreen(slidingCurve.Slices[slidingCurve.Slices.Count - 1].TopRight);
                Point labelLocation = new Point((topLeft.X + topRight.X)/2, (topLeft.Y + topRight.Y)/2);

                // Display Safetyfactor
                double slidingCurveSafetyFactor = slidingCurve.SafetyFactor;
                // NaN, infinity and double.MaxValue all count as no result and show the translated
                // NoSafetyFactor text instead of a number.
                if (double.IsNaN(slidingCurveSafetyFactor) || slidingCurveSafetyFactor == double.MaxValue || double.IsInfinity(slidingCurveSafetyFactor))
                {
                    DrawingSupport.DrawLabelAtPoint(info, labelLocation, LocalizationManager.GetTranslatedText(typeof (StabilityModel), "NoSafetyFactor"),
                                                    new SolidBrush(Color.DarkRed),
                                                    new SolidBrush(Color.White), new SolidBrush(Color.DarkRed));
                }
                else
                {
                    // F3 rounds to three decimals, so 1.23456 is shown as 1.235.
                    DrawingSupport.DrawLabelAtPoint(info, labelLocation, LocalizationManager.GetTranslatedText(typeof(StabilityModel), "SafetyFactor") + " = " + slidingCurveSafetyFactor.ToString("F3"),
                                                    new SolidBrush(Color.DarkRed),
                                                    new SolidBrush(Color.White),
                                                    new SolidBrush(Color.DarkRed));
                }
            }

            for(int i=0;i<slidingCurve.Slices.Count;i++)
            {
                // A slice that is both selected and hovered gets a single label, because the test
                // is one or.
                if(i==selectedSliceIndex || i==hoveredSliceIndex)
                {
                    Slice slice = slidingCurve.Slices[i];

                    Point pntTopLeftScreen = info.Projection.ConvertToScreen(slice.TopLeft);
                    Point pntTopRightScreen = info.Projection.ConvertToScreen(slice.TopRight);
                    Point pntBottomLeftScreen = info.Projection.ConvertToScreen(slice.BottomLeft);
                    Point pntBottomRightScreen = info.Projection.ConvertToScreen(slice.BottomRight);
                    // X is the middle of the bottom edge; Y averages the bottom-left and top-right
                    // pixel heights, which places the label between the slice's bottom and top.
                    Point labelLocation = new Point((pntBottomLeftScreen.X + pntBottomRightScreen.X)/2, (pntBottomLeftScreen.Y + pntTopRightScreen.Y)/2);

                    // Index 0 is labelled with the translated Slice text followed by 1.
                    DrawingSupport.DrawLabelAtPoint(info, labelLocation, LocalizationManager.GetTranslatedText(typeof (Slice), "Slice") + " " + (i + 1), new SolidBrush(Color.Black), new SolidBrush(Color.Transparent), new SolidBrush(Color.Transparent));
                }

               
            }
        }

        /// <summary>
        /// Tests the hit point's X and Z against the slice quadrilaterals. As a side effect it
        /// stores the hit slice in hoveredSliceIndex, or resets that index to -1 on a miss.
        /// </summary>
        public override bool CheckHitForSelection(IProjection projection, Point3D aHitPoint, double tolerance)
        {
            Point2D hitPoint = aHitPoint.GetPointXZ();
            // Quick reject: X must lie between the first slice's top-left and the last slice's
            // top-right. This check and the early stop below rely on the slices being ordered left
            // to right.
            if (slidingCurve.Slices.Count > 0 && ComputeDoubles.IsGreaterThanOrEqualTo(hitPoint.X,slidingCurve.Slices[0].TopLeft.X)&&ComputeDoubles.IsLessThanOrEqualTo(hitPoint.X,slidingCurve.Slices[slidingCurve.Slices.Count - 1].TopRight.X))
            {
                for (int i = 0; i < slidingCurve.Slices.Count; i++)
                {
                    Slice slice = slidingCurve.Slices[i];
                    // The first slice whose right edge is at or beyond X is the only candidate.
                    if (ComputeDoubles.IsLessThanOrEqualTo(hitPoint.X,slice.TopRight.X))
                    {
                        List<Point2D> slicePoints = new List<Point2D> {slice.TopLeft, slice.BottomLeft, slice.BottomRight, slice.TopRight};
                        // Points on the slice boundary count as hits, since only Outside is
                        // rejected.
                        if(Routines2D.CheckIfPointIsInPolygon(slicePoints, hitPoint.X, hitPoint.Y) != PointInPolygon.Outside)
                        {
                            hoveredSliceIndex = i;
                            return true;
                        }
                        else
                        {
                            // Later slices start further right, so they cannot contain this X
                            // either.
                            break; // no point in continuing the search
                        }
                    }
                }
            }

            hoveredSliceIndex = -1;
            return false;
        }

        #endregion 

        /// <summary>
        /// Keeps the selected slice in step with the global selection. Selecting the curve selects
        /// the slice hovered during the last hit test, and selecting a Slice elsewhere selects it
        /// here too.
        /// </summary>
        private void DataEventPublisher_OnSelectionChanged(object sender, PublishEventArgs e)
        {
            if (sender == slidingCurve)
            {
                // If the last hit test missed, this clears the selection to -1.
                selectedSliceIndex = hoveredSliceIndex;
                if(selectedSliceIndex >= 0)
                {
                    // Republishes the chosen Slice as the selection and announces a change for
                    // type Slice, with the index as its argument.
                    DataEventPublisher.SelectionChanged(slidingCurve.Slices[selectedSliceIndex]);
                    DataEventPublisher.Changed(typeof(Slice), new object[]{selectedSliceIndex});
                }
            }
            else if(sender is Slice)
            {
                // IndexOf yields -1 for a slice that is not in this curve, which clears the
                // selection here.
                if(selectedSliceIndex != slidingCurve.Slices.IndexOf((Slice)sender))
                    selectedSliceIndex = slidingCurve.Slices.IndexOf((Slice)sender);
            }
        }


        /// <summary>
        /// Draws each slice from its corners in the order BR, BL, TL, TR, with lines for the base,
        /// left side and top, then a translucent white fill for unselected slices. The selected
        /// slice gets a 2-pixel white pen and no fill, and its right edge is drawn while the next
        /// slice is processed.
        /// </summary>
        private void DrawSlices(IProjection projection)
        {
            Color color = Color.White;
            if (color == Color.White)
            {
                // Pure white is replaced by an off-white of 253, 253, 253 with the same alpha
                // before it is used as fill material.
                color = Color.FromArgb(color.A, 253, 253, 253);
            }

            DrawingSupport.Material3D(new SolidBrush(color));
            DrawingSupport.ColorMaterial3D(color);

            // Scaled top-right and bottom-right of the selected slice, kept for drawing its right
            // edge on the following iteration.
            Point3D selectedSliceMiddlePoint = new Point3D();
            Point3D bottomRight =  new Point3D();
            for (int i = 0; i < slidingCurve.Slices.Count; i++)
            {
                if(selectedSliceIndex == i)
                    DrawingSupport.Pen3D(DashStyle.Solid, 2, Color.White);
                else
                    DrawingSupport.Pen3D(DashStyle.Solid, 1, Color.Black);

                Slice slice = slidingCurve.Slices[i];
                
                points.Clear();
                Point3D br = new Point3D();
                // br and sl are reused for alternating corners: after TopLeft is loaded, br holds
                // the top-left, and after TopRight, sl holds the top-right.
                Point3D sl = new Point3D();

                Point2D point = slice.BottomRight;
                br = new Point3D(point.X, 0, point.Y);
                GetScaled3DPoint(projection, br, ref br);
                if (selectedSliceIndex == i)
                {
                    bottomRight = br;
                }

                points.Add(new Point3D(br.X, br.Y, br.Z));
                point = slice.BottomLeft;
                sl = new Point3D(point.X, 0, point.Y);
                GetScaled3DPoint(projection, sl, ref sl);
                points.Add(new Point3D(sl.X, sl.Y, sl.Z));
                // Base line, from bottom-left to bottom-right.
                DrawingSupport.Line3D(sl.X, sl.Y, sl.Z, br.X, br.Y, br.Z);
                Convert.ToSingle(sl.X);

                point = slice.TopLeft;
                br = new Point3D(point.X, 0, point.Y);
                GetScaled3DPoint(projection, br, ref br);
                points.Add(new Point3D(br.X, br.Y, br.Z));
                // Left side, from bottom-left to top-left.
                DrawingSupport.Line3D(sl.X, sl.Y, sl.Z, br.X, br.Y, br.Z);
                Convert.ToSingle((sl.Z + br.Z) / 2);


                point = slice.TopRight;
                sl = new Point3D(point.X, 0, point.Y);
                GetScaled3DPoint(projection, sl, ref sl);
                points.Add(new Point3D(sl.X, sl.Y, sl.Z));
                // Top line, from top-right to top-left; no line is drawn for the right side here.
                DrawingSupport.Line3D(sl.X, sl.Y, sl.Z, br.X, br.Y, br.Z);

                if (selectedSliceIndex == i)
                    selectedSliceMiddlePoint = sl;

                // Hovered slices get alpha 64 and the others alpha 128, so the hovered one shows
                // through more.
                if (i != selectedSliceIndex)
                {
                    if (i == hoveredSliceIndex)
                    {
                        DrawingSupport.ColorMaterial3D(Color.FromArgb(64,Color.White));
                        DrawingSupport.Pen3D(DashStyle.Solid, 1, Color.White);
                        DrawingSupport.CreateConvexPolygonBox(points);
                    }
                    else
                    {
                        DrawingSupport.ColorMaterial3D(Color.FromArgb(128, Color.White));
                        DrawingSupport.Pen3D(DashStyle.Solid, 1, Color.White);
                        DrawingSupport.CreateConvexPolygonBox(points);
                    }
                }
                

                // draw line between the last unselected slice and the selected slice
                if (i == selectedSliceIndex + 1)
                {
                    DrawingSupport.Pen3D(DashStyle.Solid, 2, Color.White);
                    DrawingSupport.Line3D(selectedSliceMiddlePoint.X, selectedSliceMiddlePoint.Y, selectedSliceMiddlePoint.Z,
                                          bottomRight.X, bottomRight.Y, bottomRight.Z);
                }
            }
        } 
    }
}
