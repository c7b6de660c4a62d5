/*
 * Holds the settings for the horizontal tangent lines of slip-circle calculations and turns them
 * into a list of tangent line heights. UpdateBoundaries builds that list in one of two ways: from
 * soil layer boundaries at one x position, with extra heights added where layers are far apart, or
 * as evenly spaced heights between a top and a bottom level. The list is first built when
 * BoundaryHeights is read. It is rebuilt through Quarovan.Standard.Delayed.Invoke whenever the
 * data event publisher reports a change to this object or to the soil layers, geometry, grid or
 * slip plane of the linked StabilityModel. The X range comes from an ITangentLinesBoundaries
 * object and, together with the heights, gives the bounds used for point tests.
 */
using System;
using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using System.Collections.Generic;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability 
{
    /// <summary>
    /// Class for one SlipCircleTangentLine
    /// </summary>
    public class SlipCircleTangentLine : GeometryObject, IDisposable
    {
        private bool automaticAtBoundaries;
        /// <summary>
        /// Source of the surface line, soil profile and geometry data for automatic heights; while
        /// it is null, UpdateBoundaries leaves the list empty and the change handler ignores every
        /// event.
        /// </summary>
        private StabilityModel stabilityModel;
        private int tangentLineNumber;
        private double tangentLineZBottom;
        private double tangentLineZTop;
        private ITangentLinesBoundaries tangentLinesBoundaries;
        public const double TangentLineOffset = 7.5;
        /// <summary>
        /// Cached result of UpdateBoundaries; it is cleared and refilled in place on each update,
        /// so a caller holding this list sees the new contents.
        /// </summary>
        private List<TangentLine> boundaryHeights = new List<TangentLine>();
        /// <summary>
        /// Starts true so the first read of BoundaryHeights fills the list; only that getter clears
        /// it.
        /// </summary>
        private bool boundaryHeightsDirty = true;
        // maximal spacing between boundaries in meters
        private double maxSpacingBetweenBoundaries = 10;

        public SlipCircleTangentLine()
	    {
            // Subscribes to every after-change notification and leaves filtering by sender to the
            // handler.
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnAfterChange;
        }
		/// <summary>
		/// Indirect and calculated property.
        /// Heights of tangent lines calculated from soil layer boundaries.
        /// This can, but does not need to be used depending on model settings.
		/// </summary>
		[XmlIgnore]
        public List<TangentLine> BoundaryHeights
		{
            get
			{
				if (boundaryHeightsDirty)
				{
                    // Later refreshes come from the change handler, not from this getter.
                    boundaryHeightsDirty = false;
                    UpdateBoundaries();
				}
				return boundaryHeights;
			}
		}

        /// <summary>
        /// property TangentLineZTop
        /// </summary>
        [Minimum(-1000000, true, 1.0e-6), Maximum(100000, true, 1.0e-6), Unit(UnitType.Length)]
        public double TangentLineZTop
        {
            get
            {
                return tangentLineZTop;
            }
            set
            {
                // These setters publish before and after the assignment even when the value is
                // unchanged; the after-change call passes this object as sender, which the handler
                // below accepts as a reason to rebuild the heights.
                DataEventPublisher.BeforeChange(this, "TangentLineZTop");
                tangentLineZTop = value;
                DataEventPublisher.AfterChange(this, "TangentLineZTop");
            }
        }

        /// <summary>
        /// property TangentLineNumber
        /// </summary>
        [Minimum(0, true, 1.0e-6), Maximum(50, true, 1.0e-6), Unit(UnitType.Dimensionless)]
        public int TangentLineNumber
        {
            get
            {
                return tangentLineNumber;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "TangentLineNumber");
                tangentLineNumber = value;
                DataEventPublisher.AfterChange(this, "TangentLineNumber");
            }
        }

        /// <summary>
        /// property TangentLineZBottom
        /// </summary>
        [Unit(UnitType.Length), Minimum(-1000000, true, 1.0e-6), Maximum(100000, true, 1.0e-6)]
        public double TangentLineZBottom
        {
            get
            {
                return tangentLineZBottom;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "TangentLineZBottom");
                tangentLineZBottom = value;
                DataEventPublisher.AfterChange(this, "TangentLineZBottom");
            }
        }

        /// <summary>
        /// Tangent line boundary (left)
        /// </summary>
		[XmlIgnore]
        public double TangentLineXLeft
        {
            get
            {
                // Without a boundaries object both X limits are 0, which also makes the fallback x
                // in UpdateBoundaries 0.
                if (tangentLinesBoundaries == null)
                {
                    return 0.0;
                }
                return tangentLinesBoundaries.XLeft;
            }
        }

        /// <summary>
        /// Tangent line boundary (right)
        /// </summary>
		[XmlIgnore]
        public double TangentLineXRight
        {
            get
            {
                if (tangentLinesBoundaries == null)
                {
                    return 0.0;
                }
                return tangentLinesBoundaries.XRight;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the boundaries in z direction are determined automatically or by means of user input</summary>
        /// <value>
        /// true when boundaries are determined automatically
        /// </value>
        public bool AutomaticAtBoundaries
        {
			get
			{
				return automaticAtBoundaries;
			}
			set
			{
				// Unlike the other setters, events are only published on an actual change of
				// value.
				if (value != automaticAtBoundaries)
				{
					DataEventPublisher.BeforeChange(this, "AutomaticAtBoundaries");
					automaticAtBoundaries = value;
					DataEventPublisher.AfterChange(this, "AutomaticAtBoundaries");
				}
			}
        }

		[XmlIgnore]
		public ITangentLinesBoundaries TangentLinesBoundaries
		{
			get
			{
				return tangentLinesBoundaries;
			}
			set
			{
				// Assigning this or StabilityModel publishes no event, so the assignment alone
				// does not rebuild the heights.
				tangentLinesBoundaries = value;
			}
		}

		/// <summary>
		/// Stability Model
		/// </summary>
		[XmlIgnore]
		public StabilityModel StabilityModel
		{
			get
			{
				return stabilityModel;
			}
			set
			{
				stabilityModel = value;
			}
		}

        /// <summary>
        /// Gets or sets the maximal spacing between boundaries automatically derived from soil layer boundaries.
        /// Existing boundaries that have spacing greater than this value, will result in creation of additional boundaries between them, if necessary.
        /// </summary>
        [Unit(UnitType.Length), Minimum(0.01, true, 1.0e-6)]
		public double MaxSpacingBetweenBoundaries
		{
			get
			{
                return maxSpacingBetweenBoundaries;
            }
			set
			{
                DataEventPublisher.BeforeChange(this,"MaxSpacingBetweenBoundaries");
                maxSpacingBetweenBoundaries = value;
                DataEventPublisher.AfterChange(this,"MaxSpacingBetweenBoundaries");
			}
		}

        /// <summary>
        /// Returns true when automatic boundaries are used and when these boundaries are relevant for model option.
        /// </summary>
        /// <returns></returns>
        public bool IsAutomaticAtBoundaries()
        {
            return IsAutomaticBoundariesApplicable() && AutomaticAtBoundaries;
        }

        /// <summary>
        /// Updates boundary heights according to the settings.
        /// </summary>
        public void UpdateBoundaries()
        {
            // With no stability model the list is left empty and unsorted.
            boundaryHeights.Clear();

            if (stabilityModel != null)
            {
                if (AutomaticAtBoundaries && IsAutomaticBoundariesApplicable())
                {
                    double x;
                    // Layers are read at the x of the inside surface level point when the surface
                    // line has one, else at the middle of the tangent line X range.
                    GeometryPoint modelRightEndPoint = stabilityModel.SurfaceLine2.CharacteristicPoints.GetGeometryPoint(
                        CharacteristicPointType.SurfaceLevelInside);
                    if (modelRightEndPoint != null)
                    {
                        x = modelRightEndPoint.X;
                    }
                    else
                    {
                        x = 0.5 * (TangentLineXLeft + TangentLineXRight);
                    }

                    LayerDetector layerDetector = new LayerDetector(stabilityModel.SoilProfile.Surfaces);
                    layerDetector.DetermineMaterials(x);
                    
                    // If no layers are found at x, the list stays empty and the spacing loop below
                    // adds nothing.
                    if (layerDetector.LayerList.Count>0)
                    {
                        // always add top height of first (top) layer
                        boundaryHeights.Add(new TangentLine(stabilityModel.GeometryData.GetLocalCoordinate(layerDetector.LayerList[0].StartPoint).Y));
                        // add boundary of all layers (top coordinate of next layer is the bottom of the previous, starting from the top)
                        for (int layerIdx = 0; layerIdx < layerDetector.LayerList.Count; layerIdx++) 
                        {
                            boundaryHeights.Add(new TangentLine(stabilityModel.GeometryData.GetLocalCoordinate(layerDetector.LayerList[layerIdx].EndPoint).Y));
                        }
                    }
                    
                    // additional boundaries check
                    List<TangentLine> additionalBoundaries = new List<TangentLine>();
                    // The spacing is kept at no less than 0.01, so the step count below never
                    // divides by zero.
                    double spacing = Math.Max(0.01, MaxSpacingBetweenBoundaries);
                    // Only the layer boundaries are compared; new heights go into a separate list,
                    // so this loop never revisits them.
                    for (int idx = 0; idx < boundaryHeights.Count-1; idx++)
                    {
                        if (Math.Abs(boundaryHeights[idx].Height - boundaryHeights[idx + 1].Height) > spacing)
                        {
                            double first = boundaryHeights[idx].Height;
                            double last = boundaryHeights[idx + 1].Height;
                            // The gap is split into equal parts, at least 2, each no smaller than
                            // half the spacing. Example with spacing 10: heights 0 and -25 give 25
                            // / 5 = 5 steps of 5 and add -20, -15, -10 and -5; heights 3 and -9
                            // give truncate(12 / 5) = 2 steps of 6 and add -3.
                            int steps = (int)Math.Max(Math.Truncate((first - last) / (spacing / 2)), 2);
                            
                            for (int k = 1; k < steps; k++)
                            {
                                double iStep = Math.Abs(last - first) / steps;
							    additionalBoundaries.Add(new TangentLine(last + k * iStep));
                            }
                        }
                    }
                    // The added heights are merged with the layer boundaries only by the sort
                    // below.
                    boundaryHeights.AddRange(additionalBoundaries);
                }
                else
                {
                    // A count of 0 or 1 gives a single line at the top level.
                    if (tangentLineNumber <= 1)
                    {
                        boundaryHeights.Add(new TangentLine(TangentLineZTop));
                    }
                    else
                    {
                        // Example: top 0, bottom -10 and 5 lines give deltaZ 2.5 and heights 0,
                        // -2.5, -5, -7.5 and -10, with both ends included.
                        double deltaZ = (TangentLineZTop - TangentLineZBottom) / (TangentLineNumber - 1);
                        for (int stepIdx = 0; stepIdx < TangentLineNumber; ++stepIdx)
                        {
                            boundaryHeights.Add(new TangentLine(TangentLineZTop - (stepIdx * deltaZ)));
                        }
                    }
                }
                // The final order comes from TangentLine's own comparison and applies to both
                // branches.
                boundaryHeights.Sort();
            }
        }

        public override GeometryBounds GetGeometryBounds()
        {
            double top = TangentLineZTop;
            double bottom = TangentLineZBottom;
            // Reading BoundaryHeights may build the list first; the first sorted entry is then
            // used as top and the last as bottom. Otherwise the manual top and bottom levels are
            // used.
            if (IsAutomaticAtBoundaries() && BoundaryHeights.Count>0)
            {
                top = boundaryHeights[0].Height;
                bottom = boundaryHeights[BoundaryHeights.Count - 1].Height;
            }
            // The X limits fall back to 0 when no boundaries object is set.
            return new GeometryBounds(TangentLineXLeft, TangentLineXRight, bottom, top);
        }

        /// <summary>
        /// Returns true when point is inside this tangent line object.
        /// </summary>
        public override bool ContainsPoint(Point3D point, double tolerance)
        {
            // Only the X and Z of the point are tested against the bounds.
            return GetGeometryBounds().ContainsPoint(point.X, point.Z);
        }

        public void Dispose()
        {
            // Removes the handler added in the constructor; until this runs, the publisher keeps a
            // reference to this object and keeps scheduling updates for it.
            DataEventPublisher.OnAfterChange -= DataEventPublisher_OnAfterChange;
        }

        private void DataEventPublisher_OnAfterChange(object sender, PublishEventArgs e)
        {
            // A rebuild is triggered only by changes to the model's soil layers, geometry curves
            // and points, its slip circle grid, its uplift-van slip plane, or this object itself;
            // all other senders are ignored.
            bool invoke = false;
            if (stabilityModel!=null) 
            {
                if (sender is SoilLayer2D && stabilityModel.SoilProfile.Surfaces.Contains((SoilLayer2D)sender))
                {
                    invoke = true;
                }
                else if (sender is GeometryCurve && stabilityModel.GeometryData.Curves.Contains((GeometryCurve)sender))
                {
                    invoke = true;
                }
                else if (sender is GeometryPoint && stabilityModel.GeometryData.Points.Contains((GeometryPoint)sender))
                {
                    invoke = true;
                }
                else if (sender == stabilityModel.SlipCircle.SlipCircleGrid)
                {
                    invoke = true;
                }
                else if (sender == stabilityModel.SlipPlaneUpliftVan)
                {
                    invoke = true;
                }
                else if (sender == this)
                {
                    invoke = true;
                }
                if (invoke)
                {
                    // The rebuild is handed to Quarovan.Standard.Delayed.Invoke instead of running
                    // inside the event.
                    Quarovan.Standard.Delayed.Invoke(UpdateBoundaries);
                }
            }
        }

        private bool IsAutomaticBoundariesApplicable()
        {
            // Automatic heights apply only to the BishopLoaded and SpencerLoaded model options; a
            // missing model counts as not applicable.
            return stabilityModel!=null && 
                (stabilityModel.ModelOption == ModelOptions.BishopLoaded || stabilityModel.ModelOption == ModelOptions.SpencerLoaded);
        }
    }
}
