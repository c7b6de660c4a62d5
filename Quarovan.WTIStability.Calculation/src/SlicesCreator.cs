/*
 * Builds the vertical slices of a slip surface for three shapes: a Spencer polyline plane, a
 * Bishop single circle, and an Uplift-Van pair of circles joined by a horizontal tangent line. The
 * caller first supplies the surface line, 2D soil profile, waternet, changing points, strive width
 * and, for Spencer, the plane; the Create methods then fix the curve's left and right end points.
 * Every candidate boundary X (curve vertices or centres, changing points, crossings with layer
 * loops and water lines) goes through NextSlice, which drops duplicates and reads the slice top
 * from the surface line and the bottom from the curve. Each Create method then sorts, splits gaps
 * wider than the strive width, sorts again, copies each slice's right edge from its neighbour and
 * drops the last slice.
 */
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Standard.Extensions;
using System;

namespace Quarovan.WTIStability.Calculation
{
	/// <summary>
	/// Class for creating the slices for a sliding curve
	/// </summary>
	public class SlicesCreator
	{
		/// <summary>
		/// Points whose X becomes a slice boundary when they lie between the curve ends and above
		/// the plane or inside a circle.
		/// </summary>
		private List<GeometryPoint> changingPoints;
		/// <summary>
		/// Its layers' outer loops supply the boundary crossings; it must be set before any Create
		/// method runs.
		/// </summary>
		private SoilProfile2D profile2D;

		/// <summary>
		/// Polyline of the Spencer slip plane; its first and last points become the curve ends, and
		/// DetermineSpencerBottomPoint needs at least two points to interpolate between.
		/// </summary>
		private GeometryPointString spencerPlane;
		public GeometryPointString SpencerPlane
		{
			get { return spencerPlane; }
			set { spencerPlane = value; }
		}

		/// <summary>
		/// Largest wanted slice width; NaN or any value with magnitude 0.01 or less turns
		/// subdivision off in DivideLargeSlicesInSmaller.
		/// </summary>
		private double striveWidth;
		public double StriveWidth
		{
			get { return striveWidth; }
			set { striveWidth = value; }
		}

		private GeometryPointString surfaceLine;
		/// <summary>
		/// The Create methods read WaternetLineList.Count directly, so this must be set first;
		/// PhreaticLine may be null and is then skipped.
		/// </summary>
		private Waternet waternet;
		public List<GeometryPoint> ChangingPoints
		{
			get { return changingPoints; }
			set { changingPoints = value; }
		}

		/// <summary>
		/// set the 2d soil profile
		/// </summary>
		/// <param name="profile"></param>
		public void SetSoilProfile2D(SoilProfile2D profile)
		{
			profile2D = profile;
		}

		/// <summary>
		/// set the waternet
		/// </summary>
		/// <param name="waternetExt"></param>
		public void SetWaternet(Waternet waternetExt)
		{
			waternet = waternetExt;
		}

		/// <summary>
		/// set the surface line
		/// </summary>
		/// <param name="line"></param>
		public void SetSurfaceLine(SurfaceLine2 line)
		{
			// Only the geometry polyline is kept; every slice top and every surface crossing is
			// read from it.
			surfaceLine = line.Geometry;
		}

		/// <summary>
		/// determines for a spencer method curve the points of intersection with the geometry and create slices
		/// </summary>
		/// <param name="slidingCurve">the sliding curve</param>
		public void CreateSpencerSlices(SlidingCurve slidingCurve)
		{
			// NextSlice keeps only X values between these ends, so they have to be set before any
			// slice is added.
			slidingCurve.LeftPoint = spencerPlane.Points[0];
			slidingCurve.RightPoint = spencerPlane.Points[spencerPlane.Points.Count - 1];

			// add spencer plane points
			for (var i = 0; i < spencerPlane.Points.Count; i++)
			{
				// Each plane vertex is a boundary, so slice bottoms follow the kinks of the plane
				// exactly.
				NextSlice(slidingCurve, spencerPlane.Points[i].X);
			}

			// add points of changingpoints above = 
			for (int i = 0; i < changingPoints.Count; i++)
			{
				// Strict comparison, because the end X values were already added through the plane
				// vertices.
				if (changingPoints[i].X > slidingCurve.LeftPoint.X && changingPoints[i].X < slidingCurve.RightPoint.X)
				{
					if (AboveLine(spencerPlane, changingPoints[i]))
						NextSlice(slidingCurve, changingPoints[i].X);
				}
			}

			// Crossings with layer outlines and water lines also become boundaries, so that each
			// slice has one soil and one water regime along its base.
			AddPlaneIntersectionPointsWithLayer(slidingCurve);

			if (waternet.PhreaticLine != null)
				AddPlaneIntersectionPointsWithFreaticLine(slidingCurve);

			if (waternet.WaternetLineList.Count > 0)
				AddPlaneIntersectionPointsWithWaternetLinesFreaticLine(slidingCurve);

			// sort slices
			slidingCurve.Slices.Sort();
			// Subdivision adds its new slices at the end of the list, which is why the list is
			// sorted again afterwards.
			DivideLargeSlicesInSmaller(slidingCurve);  //added for Strive
			slidingCurve.Slices.Sort();
			// Right edges are copied only once the final order is known; the last slice gets no
			// right edge here.
			FillRightSide(slidingCurve);

			//remove the last slice to be accurate with the texis manual
			slidingCurve.Slices.RemoveAt(slidingCurve.Slices.Count - 1);
		}

		/// <summary>
		/// determine the sinus sliding plane
		/// </summary>
		/// <param name="slidingCircle">cirle to determine sinus sliding plane</param>
		public void CreateBishopSlices(SlidingCircle slidingCircle)
		{
			// Sets LeftPoint and RightPoint from the surface crossings; when it returns false the
			// Slices list is left untouched.
			if (DetermineSurfacePoints(slidingCircle))
			{
				NextSlice(slidingCircle, slidingCircle.LeftPoint.X);
				NextSlice(slidingCircle, slidingCircle.RightPoint.X);
				// The centre X is where the circle is lowest, so one slice wall falls exactly at
				// the deepest point.
				NextSlice(slidingCircle, slidingCircle.CircleCenterX);

				bool outsideGeometry = false;
				// True when the circle leaves the surface line on either side; with fewer than two
				// surface points it stays false.
				if (surfaceLine.Points.Count > 1)
				{
					outsideGeometry =
						(slidingCircle.LeftPoint.X < surfaceLine.Points[0].X
						|| slidingCircle.RightPoint.X > surfaceLine.Points[surfaceLine.Points.Count - 1].X);
				}

				var r = slidingCircle.Radius;

				for (int i = 0; i < changingPoints.Count; i++)
				{
					// Keeps points strictly between the ends that lie on or inside the circle,
					// within 0.001. Example: centre (0,10), radius 12, point (3,2) is 8.54 from
					// the centre, so it is used.
					if (changingPoints[i].X > slidingCircle.LeftPoint.X &&

						changingPoints[i].X < slidingCircle.RightPoint.X &&

					Distance(changingPoints[i].X, changingPoints[i].Z,

						slidingCircle.Center.X, slidingCircle.Center.Y) <= r + 0.001)
					{
						NextSlice(slidingCircle, changingPoints[i].X);

					}

				}

				// Layer, phreatic and waternet crossings are added before sorting; their order
				// does not matter because NextSlice ignores X values already present.
				DetermineCircleIntersectionPointsWithLayers(slidingCircle);

				if (waternet.PhreaticLine != null)
					DetermineCircleIntersectionPointsWithFreaticLine(slidingCircle);
				if (waternet.WaternetLineList.Count > 0)
					DetermineCircleIntersectionPointsWithWaternetLines(slidingCircle);

				if (outsideGeometry)
					DetermineCircleIntersectionPointOutOfGeometry(slidingCircle);

				// sort slices
				slidingCircle.Slices.Sort();
				DivideLargeSlicesInSmaller(slidingCircle);  //added for Strive
				slidingCircle.Slices.Sort();
				FillRightSide(slidingCircle);

				// Bishop: remove the last slice:
				//      slice width is zero and
				//      slice can cause failure because point cannot be found by interpolation
				if (slidingCircle.Slices.Count > 0)
					slidingCircle.Slices.RemoveAt(slidingCircle.Slices.Count - 1);
			}
		}

		/// <summary>
		/// determine the sinus sliding plane
		/// </summary>
		/// <param name="slidingCircle">circle to determine sinus sliding plane</param>
		public void CreateUpliftVanSlices(SlidingDualCircle slidingCircle)
		{
			// Returns false when either circle misses the surface or no end point is found on the
			// outer side; no slices are made then.
			if (DetermineSurfacePoints(slidingCircle))
			{
				addSurfacePoints(slidingCircle);
				addCentrePoints(slidingCircle);
				// Layer and water line crossings are added after the surface, centre and changing
				// points; the order only matters for which of two X values within 0.001 is kept.
				addPointsAboveVanSlipPlane(slidingCircle);

				DetermineUpliftIntersectionPointsWithLayers(slidingCircle);

				DetermineUpliftIntersectionPointsWithWaternetlines(slidingCircle);

				// sort slices
				slidingCircle.Slices.Sort();
				DivideLargeSlicesInSmaller(slidingCircle);  //added for Strive
				slidingCircle.Slices.Sort();
				FillRightSide(slidingCircle);

				// remove the last slice:
				//      slice width is zero, 
				//      slice can cause failure because point cannot be found by interpolation
				if (slidingCircle.Slices.Count > 0)
					slidingCircle.Slices.RemoveAt(slidingCircle.Slices.Count - 1);
			}
		}

		/// <summary>
		/// Gives the slip surface Z at x for a dual circle: the circle arc outside the centres and
		/// the flat tangent level between them. The circles are sorted by centre X, and each radius
		/// is centre Z minus the tangent level, so both arcs touch the tangent line.
		/// </summary>
		private double DetermineUpliftBottompoint(SlidingDualCircle slidingCurve, double x)
		{
			var leftCircle = (slidingCurve.ActiveCircle.X > slidingCurve.PassiveCircle.X) ?
				slidingCurve.PassiveCircle : slidingCurve.ActiveCircle;

			var rightCircle = (slidingCurve.ActiveCircle.X > slidingCurve.PassiveCircle.X) ?
				slidingCurve.ActiveCircle : slidingCurve.PassiveCircle;

			// Without a wig both outer parts follow their circles; between the centres the bottom
			// is the tangent level itself.
			if (!slidingCurve.HasWig)
			{
				if (x < leftCircle.X)
				{
					return HelpFunctions.GetZAtXOnCircle(x, leftCircle.X, leftCircle.Y, leftCircle.Y - slidingCurve.TangentLine);
				}
				else if (x > rightCircle.X)
				{
					return HelpFunctions.GetZAtXOnCircle(x, rightCircle.X, rightCircle.Y, rightCircle.Y - slidingCurve.TangentLine);
				}
				else
				{
					return slidingCurve.TangentLine;
				}
			}
			else
			{
				if (x < leftCircle.X)
				{
					// With a wig only the active side follows its circle; the passive side is a
					// straight line from the surface at the curve end down to the tangent level at
					// the passive centre.
					if (leftCircle == slidingCurve.ActiveCircle)
					{
						return HelpFunctions.GetZAtXOnCircle(x, leftCircle.X, leftCircle.Y, leftCircle.Y - slidingCurve.TangentLine);
					}
					else
					{
						// Example: LeftPoint.X = 0 with surface z = 2, passive centre X = 10,
						// tangent = -5, x = 4 gives z = 2 + (-7 * 0.4) = -0.2.
						var z = HelpFunctions.GetZTopOrBottomAtSurface(slidingCurve.LeftPoint.X, surfaceLine, true);
						return HelpFunctions.LinInpolY(slidingCurve.LeftPoint.X, z, leftCircle.X, slidingCurve.TangentLine, x);
					}
				}
				else if (x > rightCircle.X)
				{
					if (leftCircle == slidingCurve.ActiveCircle)
					{
						// Mirror of the case above: the passive circle is on the right, so the
						// line runs from the right end down to the tangent level at the right
						// centre.
						var z = HelpFunctions.GetZTopOrBottomAtSurface(slidingCurve.RightPoint.X, surfaceLine, true);
						return HelpFunctions.LinInpolY(slidingCurve.RightPoint.X, z, rightCircle.X, slidingCurve.TangentLine, x);
					}
					else
					{
						return HelpFunctions.GetZAtXOnCircle(x, rightCircle.X, rightCircle.Y, rightCircle.Y - slidingCurve.TangentLine);
					}

				}
				else
				{
					return slidingCurve.TangentLine;
				}
			}
		}

		/// <summary>
		/// Picks the bottom formula by the runtime type of the curve; any other curve type throws
		/// NotImplementedException.
		/// </summary>
		private double DetermineZBottom(SlidingCurve slidingCurve, double x)
		{
			if (slidingCurve is SlidingCircle)
			{
				SlidingCircle slidingCircle = (SlidingCircle)slidingCurve;
				return HelpFunctions.GetZAtXOnCircle(x, slidingCircle.Center.X, slidingCircle.Center.Y, slidingCircle.Radius);
			}
			else if (slidingCurve is SlidingDualCircle)
			{
				SlidingDualCircle slidingCircle = (SlidingDualCircle)slidingCurve;
				return DetermineUpliftBottompoint(slidingCircle, x);
			}
			else if (slidingCurve is SlidingPlane)
			{
				return DetermineSpencerBottomPoint(x);
			}
			else
			{
				throw new NotImplementedException("DetermineZBottom for " + slidingCurve.GetType());
			}
		}

		/// <summary>
		/// The x-coordinate of the z-value on the spencer plane at x-coordinate xCoor
		/// </summary>
		/// <param name="xCoor">x-coordinate to determine the z value for </param>
		/// <returns>x-coordinate of the z-value on the spencer method plane</returns>
		public double DetermineSpencerBottomPoint(double xCoor)
		{
			// Walks the plane segment by segment until xCoor lies within one, then interpolates
			// linearly between its two end points.
			bool found;
			int j = 0;
			// Returned as is when xCoor falls outside every segment, for example left of the first
			// or right of the last plane point.
			double zBottom = -999.99;

			do
			{
				j = j + 1;
				// Example: points (0,0), (10,-5), (20,-5) and xCoor = 5 are found in the first
				// segment and give -2.5. The loop stops after the last segment.
				found = xCoor >= spencerPlane.Points[j - 1].X && xCoor <= spencerPlane.Points[j].X;
				if (found)
				{
					zBottom = HelpFunctions.LinInpolY(spencerPlane.Points[j - 1].X, spencerPlane.Points[j - 1].Z, spencerPlane.Points[j].X, spencerPlane.Points[j].Z, xCoor);
				}
			}
			while (!found && (j != spencerPlane.Points.Count - 1));

			return zBottom;
		}

		/// <summary>
		/// Sets each slice's right edge to the left edge of the next one, so neighbouring slices
		/// share their walls. The last slice is left without a right edge, and the Create methods
		/// remove it afterwards.
		/// </summary>
		private void FillRightSide(SlidingCurve slidingCurve)
		{
			for (int i = 0; i < slidingCurve.Slices.Count - 1; i++)
			{
				slidingCurve.Slices[i].TopRight.X = slidingCurve.Slices[i + 1].TopLeft.X;
				slidingCurve.Slices[i].TopRight.Y = slidingCurve.Slices[i + 1].TopLeft.Y;
				slidingCurve.Slices[i].BottomRight.X = slidingCurve.Slices[i + 1].BottomLeft.X;
				slidingCurve.Slices[i].BottomRight.Y = slidingCurve.Slices[i + 1].BottomLeft.Y;
			}
		}

		/// <summary>
		/// Adds one slice wall at x, with its top from the surface line and its bottom from the
		/// slip curve.
		/// </summary>
		private void NextSlice(SlidingCurve slidingCurve, double x)
		{
			// X values up to 0.001 outside the end points are still accepted, so ends that were
			// computed with rounding errors get a wall.
			if (x > (slidingCurve.LeftPoint.X - 0.001) && x < (slidingCurve.RightPoint.X + 0.001))
			{
				bool notInSlidingCircle = false;
				foreach (Slice slice in slidingCurve.Slices)
				{
					// Any existing wall within 0.001 blocks the new one. Example: with a wall at
					// 5.0000, x = 5.0004 is dropped and x = 5.002 is added.
					if (Math.Abs(x - slice.TopLeft.X) < 0.001)
					{
						notInSlidingCircle = true;
					}
				}

				if (!notInSlidingCircle)
				{
					Slice slice = new Slice();
					slice.TopLeft.X = x;
					slice.TopLeft.Y = surfaceLine.GetZAtX(x);
					slice.BottomLeft.X = x;
					slice.BottomLeft.Y = DetermineZBottom(slidingCurve, x);

					slidingCurve.Slices.Add(slice);
				}
			}
		}

		/// <summary>
		/// For a circle that crosses the surface more than twice, it chooses the widest pair of
		/// neighbouring crossings that bounds ground inside the circle, and writes them as the
		/// curve ends. It assumes the points come in left-to-right order, as DetermineSurfacePoints
		/// sorts them first.
		/// </summary>
		public bool HandleIntersectionsMoreThanTwo(SlidingCircle slidingCircle, IList<GeometryPoint> intersectionPoints)
		{
			double maxChord = 0;
			bool newLeftRightDefined = false;
			List<GeometryPoint> newIntersectionPoints = new List<GeometryPoint>();

			for (int i = 0; i < intersectionPoints.Count; i++)
			{
				// Only crossings at or below the centre height are kept, because the slip arc is
				// the lower half of the circle.
				if (intersectionPoints[i].Z <= slidingCircle.Center.Y)
				{
					newIntersectionPoints.Add(intersectionPoints[i]);
				}
			}

			for (int i = 1; i < newIntersectionPoints.Count; i++)
			{
				// The surface at the midpoint of a pair is tested: if it lies inside the circle,
				// the ground between the two crossings is cut off by the arc. Example: crossings
				// at x = 2 and 8 test the surface at x = 5.
				double x = (0.5 * (newIntersectionPoints[i].X + newIntersectionPoints[i - 1].X));
				double z = surfaceLine.GetZAtX(x);
				if (Distance(x, z, slidingCircle.Center.X, slidingCircle.Center.Y) < slidingCircle.Radius &&
					(Math.Abs(newIntersectionPoints[i].X - newIntersectionPoints[i - 1].X)) > maxChord)
				{
					// The ends are stored with Y = 0 and the crossing height in Z, the same layout
					// used for the other end points.
					slidingCircle.LeftPoint = new GeometryPoint(newIntersectionPoints[i - 1].X, 0, newIntersectionPoints[i - 1].Z);
					slidingCircle.RightPoint = new GeometryPoint(newIntersectionPoints[i].X, 0, newIntersectionPoints[i].Z);
					maxChord = (Math.Abs(newIntersectionPoints[i].X - newIntersectionPoints[i - 1].X));
					newLeftRightDefined = true;
				}
			}

			// False when no pair passes the test, for example when every crossing lies above the
			// centre; CreateBishopSlices then makes no slices.
			return newLeftRightDefined;
		}

		private void DetermineCircleIntersectionPointOutOfGeometry(SlidingCircle slidingCircle)
		{
			bool leftSideOutOfGeometry = slidingCircle.LeftPoint.X < surfaceLine.Points[0].X;

			SoilProfile1D soilProfile;
			double xCoor;
			if (leftSideOutOfGeometry)
			{
				xCoor = surfaceLine.Points[0].X;
				soilProfile = profile2D.GetSoilProfile1D(xCoor);
				for (int j = 0; j < soilProfile.Layers.Count; j++)
				{
				}
			}
			else
			{
				xCoor = surfaceLine.Points[surfaceLine.Points.Count - 1].X;
				soilProfile = profile2D.GetSoilProfile1D(xCoor);
				for (int j = 0; j < soilProfile.Layers.Count; j++)
				{
				}
			}
		}

		/// <summary>
		/// Adds a wall where the circle crosses the outline of a layer, skipping layers whose
		/// bounding box lies fully left of, right of, or below the arc.
		/// </summary>
		private void DetermineCircleIntersectionPointsWithLayers(SlidingCircle slidingCircle)
		{
			foreach (SoilLayer2D layer in profile2D.Surfaces)
			{
				bool layerOutsideSlipCircle =
						(layer.GeometrySurface.OuterLoop.GetMaxX() < slidingCircle.LeftPoint.X ||
						 layer.GeometrySurface.OuterLoop.GetMinX() > slidingCircle.RightPoint.X ||
						 layer.GeometrySurface.OuterLoop.GetMaxZ() < slidingCircle.Center.Y -
						 slidingCircle.Radius);

				if (!layerOutsideSlipCircle)
				{
					var intersectionPoints = LineHelper.IntersectionPointsWithCircle(slidingCircle.Center.X,
						slidingCircle.Center.Y, slidingCircle.Radius, layer.GeometrySurface.OuterLoop.Points);

					for (int i = 0; i < intersectionPoints.Count; i++)
					{
						// Crossings on the upper half of the circle fall below the depth test only
						// if they are low, so the Z test mainly removes points at or below the
						// bottom; the X test keeps crossings strictly between the ends.
						if ((intersectionPoints[i].X > slidingCircle.LeftPoint.X) &&
							(intersectionPoints[i].X < slidingCircle.RightPoint.X) &&
							(intersectionPoints[i].Z > (slidingCircle.Center.Y - slidingCircle.Radius)))
						{
							NextSlice(slidingCircle, intersectionPoints[i].X);
						}
					}
				}
			}
		}

		private void DetermineCircleIntersectionPointsWithFreaticLine(SlidingCircle slidingCircle)
		{
			if (waternet.PhreaticLine != null)
			{
				// Every crossing of the phreatic line with the full circle that lies strictly
				// between the ends becomes a wall, whether it is on the upper or the lower arc.
				var intersectionPoints = LineHelper.IntersectionPointsWithCircle(slidingCircle.Center.X,
					slidingCircle.Center.Y, slidingCircle.Radius, waternet.PhreaticLine.Points);

				for (int i = 0; i < intersectionPoints.Count; i++)
				{
					if ((intersectionPoints[i].X > slidingCircle.LeftPoint.X) &&
						(intersectionPoints[i].X < slidingCircle.RightPoint.X))
					{
						NextSlice(slidingCircle, intersectionPoints[i].X);
					}
				}
			}
		}

		private void DetermineCircleIntersectionPointsWithWaternetLines(SlidingCircle slidingCircle)
		{
			foreach (WaternetLine waternetLine in waternet.WaternetLineList)
			{
				// Same rule as for the phreatic line, applied to each waternet line in turn.
				var intersectionPoints = LineHelper.IntersectionPointsWithCircle(slidingCircle.Center.X,
					slidingCircle.Center.Y, slidingCircle.Radius, waternetLine.Points);

				for (int i = 0; i < intersectionPoints.Count; i++)
				{
					if ((intersectionPoints[i].X > slidingCircle.LeftPoint.X) &&
						(intersectionPoints[i].X < slidingCircle.RightPoint.X))
					{
						NextSlice(slidingCircle, intersectionPoints[i].X);
					}
				}
			}
		}

		/// <summary>
		/// Finds the surface end points of a dual circle. Each circle's radius is its centre Z
		/// minus the tangent level; the end is the crossing on the outer side of the left circle
		/// and the crossing on the outer side of the right circle.
		/// </summary>
		private bool DetermineSurfacePoints(SlidingDualCircle upliftVanSlidingCurve)
		{
			//   vul de punten met slice wanden aan met de punten van het slipcircle met de buitenste profiellijn
			bool foundLeftRightSurfaceCircleInter;
			var activeCircleIntersectionPoints = LineHelper.ExtendedSurfaceIntersectionPointsWithCircle(
				upliftVanSlidingCurve.ActiveCircle.X, upliftVanSlidingCurve.ActiveCircle.Y, upliftVanSlidingCurve.ActiveCircle.Y - upliftVanSlidingCurve.TangentLine,
				surfaceLine.Points);

			var passiveCircleIntersectionPoints = LineHelper.ExtendedSurfaceIntersectionPointsWithCircle(
				upliftVanSlidingCurve.PassiveCircle.X, upliftVanSlidingCurve.PassiveCircle.Y, upliftVanSlidingCurve.PassiveCircle.Y - upliftVanSlidingCurve.TangentLine,
				surfaceLine.Points);

			// Horizontal segment at tangent height between the two centres; if the surface cuts
			// it, no right end is set and the method returns false.
			var tangentLine = new Geometry.Line();
			tangentLine.BeginPoint = new GeometryPoint(upliftVanSlidingCurve.ActiveCircleCenterX, 0, upliftVanSlidingCurve.TangentLine);
			tangentLine.EndPoint = new GeometryPoint(upliftVanSlidingCurve.PassiveCircleCenterX, 0, upliftVanSlidingCurve.TangentLine);

			var surfaceIntersectionPoints = surfaceLine.IntersectionPointsXzWithLineXz(tangentLine);
			surfaceIntersectionPoints.Sort();

			// Either circle missing the surface entirely means no slip surface can be bounded.
			if (activeCircleIntersectionPoints.Count == 0 || passiveCircleIntersectionPoints.Count == 0)
			{
				return false;
			}

			foundLeftRightSurfaceCircleInter = false;
			double minDistance = double.MaxValue;

			var leftPoint = new GeometryPoint();
			var rightPoint = new GeometryPoint();

			// vind de meest linker en rechter snijpunten met het profiel
			if (upliftVanSlidingCurve.ActiveCircle.X <= upliftVanSlidingCurve.PassiveCircle.X + 0.001)
			{
				for (int i = 0; i < activeCircleIntersectionPoints.Count; i++)
				{
					if (activeCircleIntersectionPoints[i].X < upliftVanSlidingCurve.ActiveCircle.X)
					{
						// Among the crossings left of the centre, the one nearest the centre in X
						// wins, which is the first point where the arc reaches the surface.
						if (Math.Abs(activeCircleIntersectionPoints[i].X - upliftVanSlidingCurve.ActiveCircle.X) < minDistance)
						{
							leftPoint = activeCircleIntersectionPoints[i];
							minDistance = Math.Abs(activeCircleIntersectionPoints[i].X - upliftVanSlidingCurve.ActiveCircle.X);
						}
						foundLeftRightSurfaceCircleInter = true;
					}
				}

				// Assigned even when no crossing qualified; LeftPoint then gets the coordinates of
				// a newly made default point, and the method returns false.
				upliftVanSlidingCurve.LeftPoint = new GeometryPoint(leftPoint.X, 0, leftPoint.Z);
				minDistance = double.MaxValue;

				if (foundLeftRightSurfaceCircleInter)
				{
					foundLeftRightSurfaceCircleInter = false;
					// The right end is searched only when the tangent segment stays clear of the
					// surface.
					if (surfaceIntersectionPoints.Count == 0)
					{
						for (int i = 0; i < passiveCircleIntersectionPoints.Count; i++)
						{
							if (passiveCircleIntersectionPoints[i].X > upliftVanSlidingCurve.PassiveCircle.X)
							{
								if (Math.Abs(passiveCircleIntersectionPoints[i].X - upliftVanSlidingCurve.PassiveCircle.X) < minDistance)
								{
									rightPoint = passiveCircleIntersectionPoints[i];
									minDistance = Math.Abs(passiveCircleIntersectionPoints[i].X - upliftVanSlidingCurve.PassiveCircle.X);
								}
								foundLeftRightSurfaceCircleInter = true;
							}

						}

						upliftVanSlidingCurve.RightPoint = new GeometryPoint(rightPoint.X, 0, rightPoint.Z);
					}
				}
			}
			else
			{
				// Passive circle on the left: the left end now comes from the passive circle and
				// the right end from the active circle's crossings right of its centre.
				for (int i = 0; i < passiveCircleIntersectionPoints.Count; i++)
				{
					if (passiveCircleIntersectionPoints[i].X < upliftVanSlidingCurve.PassiveCircle.X)
					{
						if (Math.Abs(passiveCircleIntersectionPoints[i].X - upliftVanSlidingCurve.PassiveCircle.X) < minDistance)
						{
							leftPoint = passiveCircleIntersectionPoints[i];
							minDistance = Math.Abs(passiveCircleIntersectionPoints[i].X - upliftVanSlidingCurve.PassiveCircle.X);
						}
						foundLeftRightSurfaceCircleInter = true;
					}

				}
				upliftVanSlidingCurve.LeftPoint = new GeometryPoint(leftPoint.X, 0, leftPoint.Z);
				minDistance = double.MaxValue;

				if (foundLeftRightSurfaceCircleInter)
				{
					foundLeftRightSurfaceCircleInter = false;
					if (surfaceIntersectionPoints.Count == 0)
					{
						for (int i = 0; i < activeCircleIntersectionPoints.Count; i++)
						{
							if (activeCircleIntersectionPoints[i].X > upliftVanSlidingCurve.ActiveCircle.X)
							{
								if (Math.Abs(activeCircleIntersectionPoints[i].X - upliftVanSlidingCurve.PassiveCircle.X) < minDistance)
								{
									rightPoint = activeCircleIntersectionPoints[i];
									minDistance = Math.Abs(activeCircleIntersectionPoints[i].X - upliftVanSlidingCurve.PassiveCircle.X);
								}
								foundLeftRightSurfaceCircleInter = true;
							}

						}

						upliftVanSlidingCurve.RightPoint = new GeometryPoint(rightPoint.X, 0, rightPoint.Z);
					}
				}
			}
			// True only when both a left and a right end were found.
			return foundLeftRightSurfaceCircleInter;
		}

		/// <summary>
		/// Fills the Bishop curve ends from the surface crossings: two crossings are used directly,
		/// more are handed to HandleIntersectionsMoreThanTwo, and zero or one gives false.
		/// </summary>
		private bool DetermineSurfacePoints(SlidingCircle slidingCircle)
		{
			var intersectionPoints = LineHelper.ExtendedSurfaceIntersectionPointsWithCircle(
				slidingCircle.Center.X, slidingCircle.Center.Y, slidingCircle.Radius, surfaceLine.Points);
			intersectionPoints.Sort();
			if (intersectionPoints.Count == 2) // normal situation
			{
				slidingCircle.LeftPoint = new GeometryPoint(intersectionPoints[0].X, 0, intersectionPoints[0].Z);
				slidingCircle.RightPoint = new GeometryPoint(intersectionPoints[1].X, 0, intersectionPoints[1].Z);

				return true;
			}
			else if ((intersectionPoints.Count > 1))
			{
				// more than two intersectionpoints: search for leftmost and rightmost intersection points! 
				return this.HandleIntersectionsMoreThanTwo(slidingCircle, intersectionPoints);
			}
			else
			{
				// no intersection found
				return false;
			}
		}

		/// <summary>
		/// Splits each gap between neighbouring walls that is wider than the strive width into
		/// equal parts. Gaps are taken in the current list order, which is why callers sort just
		/// before this call.
		/// </summary>
		private void DivideLargeSlicesInSmaller(SlidingCurve slidingCurve)
		{
			if (!double.IsNaN(striveWidth) && Math.Abs(striveWidth) > 0.01)
			{
				// The count is taken before the loop, so walls added here land at the end of the
				// list and are never split again.
				int n = slidingCurve.Slices.Count;
				for (int i = 0; i <= n - 2; i++)
				{
					double difx = slidingCurve.Slices[i + 1].TopLeft.X - slidingCurve.Slices[i].TopLeft.X;
					if (difx > striveWidth)
					{
						// Example: a gap of 5.0 with strive width 2.0 gives n1 = 2 and width 5/3,
						// so walls are added at +1.667 and +3.333, producing three equal slices.
						int n1 = Convert.ToInt32(Math.Floor(difx / striveWidth));
						double sliceWidth = (difx / (n1 + 1));
						for (var j = 1; j <= n1; j++)
						{
							NextSlice(slidingCurve, slidingCurve.Slices[i].TopLeft.X + (j * sliceWidth));
						}
					}
				}
			}
		}

		/// <summary>
		/// Walls at both centre X values, where a circle arc meets the tangent line.
		/// </summary>
		private void addCentrePoints(SlidingDualCircle slidingCircle)
		{
			NextSlice(slidingCircle, slidingCircle.ActiveCircle.X);
			NextSlice(slidingCircle, slidingCircle.PassiveCircle.X);
		}

		/// <summary>
		/// Add the points of the sliding curve at the surface line.
		/// </summary>
		/// <param name="slidingCircle"></param>
		private void addSurfacePoints(SlidingDualCircle slidingCircle)
		{
			NextSlice(slidingCircle, slidingCircle.LeftPoint.X);
			NextSlice(slidingCircle, slidingCircle.RightPoint.X);
		}

		/// <summary>
		/// Adds a wall for each changing point between the curve ends that lies above the slip
		/// surface: inside the active circle, inside the passive circle, or above the tangent level
		/// between the two centres.
		/// </summary>
		private void addPointsAboveVanSlipPlane(SlidingDualCircle slidingCircle)
		{
			// Radii follow from the tangent line: both circles touch it at their lowest point.
			var rAc = slidingCircle.ActiveCircle.Y - slidingCircle.TangentLine;
			var rPc = slidingCircle.PassiveCircle.Y - slidingCircle.TangentLine;

			// add points of changingpoints above = 
			for (int i = 1; i < changingPoints.Count; i++)
			{
				if (changingPoints[i - 1].X > slidingCircle.LeftPoint.X && changingPoints[i - 1].X < slidingCircle.RightPoint.X)
				{
					// A tolerance of 0.001 lets a point lying exactly on the arc count as inside.
					if (Distance(changingPoints[i - 1].X, changingPoints[i - 1].Z, slidingCircle.ActiveCircle.X, slidingCircle.ActiveCircle.Y) <= rAc + 0.001)
					{
						NextSlice(slidingCircle, changingPoints[i - 1].X);
					}
					else if (Distance(changingPoints[i - 1].X, changingPoints[i - 1].Z, slidingCircle.PassiveCircle.X, slidingCircle.PassiveCircle.Y) <= rPc + 0.001)
					{
						NextSlice(slidingCircle, changingPoints[i - 1].X);
					}
					else if (changingPoints[i - 1].Z > slidingCircle.TangentLine &&
						(changingPoints[i - 1].X > Math.Min(slidingCircle.PassiveCircle.X, slidingCircle.ActiveCircle.X) &&
						changingPoints[i - 1].X < Math.Max(slidingCircle.PassiveCircle.X, slidingCircle.ActiveCircle.X)))
					{
						NextSlice(slidingCircle, changingPoints[i - 1].X);
					}
				}
			}
		}

		/// <summary>
		/// Returns the centre and radius of the left or right circle of the pair, chosen through
		/// LeftCircleIsActive. Example: centre Z = 10 with tangent level -2 gives radius 12.
		/// </summary>
		private void DetermineCircleData(SlidingDualCircle slidingCircle, ref double AXMid, ref double AZMid, ref double ARad, bool AIsLeftRequested)
		{
			if (AIsLeftRequested)
			{
				if (slidingCircle.LeftCircleIsActive)
				{
					AXMid = slidingCircle.ActiveCircle.X;
					AZMid = slidingCircle.ActiveCircle.Y;
					ARad = slidingCircle.ActiveCircle.Y - slidingCircle.TangentLine;
				}
				else
				{
					AXMid = slidingCircle.PassiveCircle.X;
					AZMid = slidingCircle.PassiveCircle.Y;
					ARad = slidingCircle.PassiveCircle.Y - slidingCircle.TangentLine;
				}
			}
			else
			{
				if (!slidingCircle.LeftCircleIsActive)
				{
					AXMid = slidingCircle.ActiveCircle.X;
					AZMid = slidingCircle.ActiveCircle.Y;
					ARad = slidingCircle.ActiveCircle.Y - slidingCircle.TangentLine;
				}
				else
				{
					AXMid = slidingCircle.PassiveCircle.X;
					AZMid = slidingCircle.PassiveCircle.Y;
					ARad = slidingCircle.PassiveCircle.Y - slidingCircle.TangentLine;
				}
			}
		}

		/// <summary>
		/// Adds walls where layer outlines cross the slip surface of a dual circle: the outer half
		/// of each circle and the tangent segment between the centres.
		/// </summary>
		private void DetermineUpliftIntersectionPointsWithLayers(SlidingDualCircle slidingCircle)
		{
			double lXMidRight = 0;
			double lXMidLeft = 0;
			double lZMidLeft = 0;
			double lZMidRight = 0;
			double lRadLeft = 0;
			double lRadRight = 0;
			double x = 0;
			double z = 0;
			bool lLeftRequested = true;
			DetermineCircleData(slidingCircle, ref lXMidLeft, ref lZMidLeft, ref lRadLeft, lLeftRequested);
			lLeftRequested = false;
			DetermineCircleData(slidingCircle, ref lXMidRight, ref lZMidRight, ref lRadRight, lLeftRequested);

			foreach (SoilLayer2D layer in profile2D.Surfaces)
			{
				// A layer is skipped if it lies wholly right of the right circle, wholly left of
				// the left circle, or wholly below the tangent level.
				bool layerOutsideSlipCircle =
						layer.GeometrySurface.OuterLoop.GetMinX() > (lXMidRight + lRadRight) ||
						 layer.GeometrySurface.OuterLoop.GetMaxX() < (lXMidLeft - lRadLeft) ||
						 (layer.GeometrySurface.OuterLoop.GetMaxZ() < slidingCircle.TangentLine);

				if (!layerOutsideSlipCircle)
				{
					for (int i = 0; i < layer.GeometrySurface.OuterLoop.Points.Count; i++)
					{
						// Pairs each point with the previous one, and point 0 with the last, so
						// every edge of the closed outline is tested.
						var iNextPoint = i == 0 ? (layer.GeometrySurface.OuterLoop.Points.Count - 1) : i - 1;
						var lX1 = layer.GeometrySurface.OuterLoop.Points[iNextPoint].X;
						var lZ1 = layer.GeometrySurface.OuterLoop.Points[iNextPoint].Z;
						var lX2 = layer.GeometrySurface.OuterLoop.Points[i].X;
						var lZ2 = layer.GeometrySurface.OuterLoop.Points[i].Z;
						var lQIntsec = 0;
						double lXintsec1 = 0, lZintsec1 = 0, lXintsec2 = 0, lZintsec2 = 0;
						// Only crossings left of the left centre count, because between the
						// centres the slip surface is the tangent line, not the arc.
						HelpFunctions.Intersect_Circle_line(lXMidLeft, lZMidLeft, lRadLeft, lX1,
						 lX2, lZ1, lZ2,
						 ref lQIntsec, ref lXintsec1, ref lZintsec1, ref lXintsec2, ref lZintsec2);
						if (lQIntsec > 0)
						{
							if (lXintsec1 < lXMidLeft)
							{
								NextSlice(slidingCircle, lXintsec1);
							}
						}
						if (lQIntsec > 1)
						{
							if (lXintsec2 < lXMidLeft)
							{
								NextSlice(slidingCircle, lXintsec2);
							}
						}
						// The edge is tested against the tangent segment from the left to the
						// right centre, which gives the crossings along the flat part.
						if (HelpFunctions.IntersectLines(lX1, lZ1, lX2, lZ2, lXMidLeft, slidingCircle.TangentLine, lXMidRight, slidingCircle.TangentLine,
									ref x, ref z))
						{
							NextSlice(slidingCircle, x);
						}

						// lQIntsec and the intersection points are overwritten here through ref,
						// so the left-circle results above are already used.
						HelpFunctions.Intersect_Circle_line(lXMidRight, lZMidRight, lRadRight, lX1,
						 lX2, lZ1, lZ2,
						 ref lQIntsec, ref lXintsec1, ref lZintsec1, ref lXintsec2, ref lZintsec2);
						if (lQIntsec > 0)
						{
							if (lXintsec1 > lXMidRight)
							{
								NextSlice(slidingCircle, lXintsec1);
							}
						}
						if (lQIntsec > 1)
						{
							if (lXintsec2 > lXMidRight)
							{
								NextSlice(slidingCircle, lXintsec2);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same crossing search as for layers, for each waternet line and then for the phreatic
		/// line, both handled by AddSliceAtIntersection.
		/// </summary>
		private void DetermineUpliftIntersectionPointsWithWaternetlines(SlidingDualCircle slidingCircle)
		{
			double lXMidRight = 0;
			double lXMidLeft = 0;
			double lZMidLeft = 0;
			double lZMidRight = 0;
			double lRadLeft = 0;
			double lRadRight = 0;
			bool lLeftRequested = true;
			DetermineCircleData(slidingCircle, ref lXMidLeft, ref lZMidLeft, ref lRadLeft, lLeftRequested);
			lLeftRequested = false;
			DetermineCircleData(slidingCircle, ref lXMidRight, ref lZMidRight, ref lRadRight, lLeftRequested);
			foreach (WaternetLine waternetLine in waternet.WaternetLineList)
			{
				AddSliceAtIntersection(slidingCircle, waternetLine, lXMidRight, lRadRight, lXMidLeft, lRadLeft, lZMidLeft, lZMidRight);
			}

			if (waternet.PhreaticLine != null)
			{
				AddSliceAtIntersection(slidingCircle, waternet.PhreaticLine, lXMidRight, lRadRight, lXMidLeft, lRadLeft, lZMidLeft, lZMidRight);
			}
		}

		/// <summary>
		/// Add a slice at the points where an uplift vaan slip circle intersects water lines in the waternet
		/// </summary>
		/// <param name="slidingCircle">The uplift van slidingcircle (contains two circles)</param>
		/// <param name="waternetLine">The watenetline that can intersect</param>
		/// <param name="LXMidRight">Center x-coordinate of the right circle of the uplift van Circle</param>
		/// <param name="LRadRight">Radius of the right circle of the uplift van Circle</param>
		/// <param name="LXMidLeft">Center x-coordinate of the left circle of the uplift van Circle</param>
		/// <param name="LRadLeft">Radius of the left circle of the uplift van Circle</param>
		/// <param name="LZMidLeft">Center z-coordinate of the left circle of the uplift van Circle</param>
		/// <param name="LZMidRight">Center z-coordinate of the right circle of the uplift van Circle</param>
		private void AddSliceAtIntersection(SlidingDualCircle slidingCircle, Geometry.GeometryPointString waternetLine, 
			double LXMidRight, double LRadRight, double LXMidLeft, double LRadLeft, double LZMidLeft, double LZMidRight)
		{
			// Skips the line if it lies wholly right of the right circle, wholly left of the left
			// circle, or wholly below the tangent level; each test runs only when the one before
			// did not already exclude it.
			bool wlIsOutside = waternetLine.GetMinX() > (LXMidRight + LRadRight);
			if (!wlIsOutside)
			{
				wlIsOutside = waternetLine.GetMaxX() < (LXMidLeft - LRadLeft);
			}
			if (!wlIsOutside)
			{
				double maxZ = waternetLine.GetMaxZ();
				wlIsOutside = maxZ < slidingCircle.TangentLine;
			}
			if (!wlIsOutside)
			{
				// Unlike the layer outlines these lines are open, so there is no closing edge from
				// the last point back to the first.
				for (int i = 1; i < waternetLine.Points.Count; i++)
				{
					var lX1 = waternetLine.Points[i - 1].X;
					var lZ1 = waternetLine.Points[i - 1].Z;
					var lX2 = waternetLine.Points[i].X;
					var lZ2 = waternetLine.Points[i].Z;
					var lQIntsec = 0;
					double lXintsec1 = 0, lZintsec1 = 0, lXintsec2 = 0, lZintsec2 = 0;
					HelpFunctions.Intersect_Circle_line(LXMidLeft, LZMidLeft, LRadLeft, lX1,
							 lX2, lZ1, lZ2,
							 ref lQIntsec, ref lXintsec1, ref lZintsec1, ref lXintsec2, ref lZintsec2);
					if (lQIntsec > 0)
					{
						if (lXintsec1 < LXMidLeft)
						{
							NextSlice(slidingCircle, lXintsec1);
						}
					}
					if (lQIntsec > 1)
					{
						if (lXintsec2 < LXMidLeft)
						{
							NextSlice(slidingCircle, lXintsec2);
						}
					}
					double x = 0, z = 0;
					if (HelpFunctions.IntersectLines(lX1, lZ1, lX2, lZ2, LXMidLeft, slidingCircle.TangentLine, LXMidRight, slidingCircle.TangentLine,
								ref x, ref z))
					{
						NextSlice(slidingCircle, x);
					}

					HelpFunctions.Intersect_Circle_line(LXMidRight, LZMidRight, LRadRight, lX1,
						lX2, lZ1, lZ2,
						ref lQIntsec, ref lXintsec1, ref lZintsec1, ref lXintsec2, ref lZintsec2);
					if (lQIntsec > 0)
					{
						if (lXintsec1 > LXMidRight)
						{
							NextSlice(slidingCircle, lXintsec1);
						}
					}
					if (lQIntsec > 1)
					{
						if (lXintsec2 > LXMidRight)
						{
							NextSlice(slidingCircle, lXintsec2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Spencer counterpart of the circle searches: each crossing of the plane polyline with a
		/// layer outline becomes a wall.
		/// </summary>
		private void AddPlaneIntersectionPointsWithLayer(SlidingCurve slidingCurve)
		{
			for (int i = 0; i < profile2D.Surfaces.Count; i++)
			{
				var iPoints = spencerPlane.IntersectionXzPointsWithGeometryString(profile2D.Surfaces[i].GeometrySurface.OuterLoop);
				for (int j = 0; j < iPoints.Count; j++)
				{
					NextSlice(slidingCurve, iPoints[j].X);
				}
			}
		}

		private void AddPlaneIntersectionPointsWithFreaticLine(SlidingCurve slidingCurve)
		{
			if (waternet.PhreaticLine != null)
			{
				// Crossings of the plane with the phreatic line; NextSlice still drops those
				// outside the ends or already present.
				var iPoints = spencerPlane.IntersectionXzPointsWithGeometryString(waternet.PhreaticLine);
				for (int j = 0; j < iPoints.Count; j++)
				{
					NextSlice(slidingCurve, iPoints[j].X);
				}
			}
		}

		/// <summary>
		/// Crossings of the plane with each waternet line.
		/// </summary>
		private void AddPlaneIntersectionPointsWithWaternetLinesFreaticLine(SlidingCurve slidingCurve)
		{
			foreach (Geotechnics.WaternetLine waternetLine in waternet.WaternetLineList)
			{
				var iPoints = spencerPlane.IntersectionXzPointsWithGeometryString(waternetLine);

				for (int j = 0; j < iPoints.Count; j++)
				{
					NextSlice(slidingCurve, iPoints[j].X);
				}
			}
		}

		/// <summary>
		/// True when the point is on or above at least one Z of the plane at the point's X; false
		/// when the plane has no Z there.
		/// </summary>
		private static bool AboveLine(GeometryPointString plane, GeometryPoint point)
		{
			bool isAbove = false;
			// A polyline can give several Z values at one X, for example at a vertical segment,
			// and any one of them at or below the point is enough.
			var points = plane.GetAllZatXForLine(point.X);

			if (points.Count > 0)
			{
				for (int i = 0; i < points.Count; i++)
				{
					if (points[i] <= point.Z)
					{
						isAbove = true;
						return isAbove;
					}
				}
			}
			return isAbove;
		}
		/// <summary>
		/// Straight-line distance between two points in the XZ plane.
		/// </summary>
		public static double Distance(double x1, double z1, double x2, double z2)
		{
			return Math.Sqrt((((x1 - x2) * (x1 - x2)) + ((z1 - z2) * (z1 - z2))));
		}
	}
}
