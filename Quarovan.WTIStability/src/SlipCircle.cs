/*
 * Gathers the inputs for a slip-circle search: a calculation grid, a read-only moved grid, a fixed
 * point and a tangent line, plus an Auto flag and a grid orientation. The constructor names these
 * parts and points each one back at this object, as owner or as tangent-line boundaries. The grids
 * later read Auto through that owner to hide their point counts and lock editing. XLeft and XRight
 * widen the grid span, or the fixed point, by the tangent-line offset and clip the result to the
 * model geometry. StabilityModel is not serialized and is forwarded to the tangent line whenever
 * either one is replaced.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Language;
using Quarovan.Standard.Ranges;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Class containing data of a SlipCircle calculation
    /// </summary>
    public class SlipCircle : GeometryObject, ITangentLinesBoundaries, ISlipCircleGridOwner, IDisposable
    {
        /// <summary>
        /// The moved grid starts read-only and coloured light coral, and the MovedSlipCircleGrid
        /// setter keeps any replacement read-only as well.
        /// </summary>
        private SlipCircleGrid movedSlipCircleGrid = new SlipCircleGrid{ Color = Color.LightCoral, IsReadOnly = true};
        private SlipCircleFixedPoint slipCircleFixedPoint = new SlipCircleFixedPoint();
        private SlipCircleGrid slipCircleGrid = new SlipCircleGrid();
        
        private SlipCircleTangentLine slipCircleTangenTLine = new SlipCircleTangentLine();

        /// <summary>
        /// Initializes all calculation variables.
        /// </summary>
        public SlipCircle()
        {
            // The setup runs through the property getters inside InvokeWithoutPublishingEvents, so
            // the names are set on the default instances that the field initializers created.
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                SlipCircleGrid.Name = "Calculation Grid";
                SlipCircleTangentLine.Name = "Calculation Tangent Lines";
                SlipCircleFixedPoint.Name = "Fixed Point";
                SlipCircleTangentLine.TangentLinesBoundaries = this;
                
                // These owner links let SlipCircleGrid.IsAutomatic find this circle; Dispose
                // clears them again.
                slipCircleGrid.Owner = this;
                movedSlipCircleGrid.Owner = this;
                slipCircleFixedPoint.Owner = this;
            });
        }

        #region Properties

        [XmlElement("FixedPoint")]
        public SlipCircleFixedPoint SlipCircleFixedPoint
        {
            get
            {
                return slipCircleFixedPoint;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipCircleFixedPoint");
                slipCircleFixedPoint = value;
                DataEventPublisher.AfterChange(this, "SlipCircleFixedPoint");
            }
        }

        [XmlElement("CalculationGrid")]
        public SlipCircleGrid SlipCircleGrid
        {
            get
            {
                return slipCircleGrid;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipCircleGrid");
                slipCircleGrid = value;
                // An incoming grid, such as one read from XML, is re-owned here so that its
                // IsVisible and IsEnabled follow this circle's Auto flag.
                slipCircleGrid.Owner = this;
                DataEventPublisher.AfterChange(this, "SlipCircleGrid");
            }
        }

        public SlipCircleGrid MovedSlipCircleGrid
        {
            get
            {
                return movedSlipCircleGrid;
            }
            set
            {
                // Null is accepted here; the read-only flag and the owner are then skipped, and
                // the field is simply cleared.
                var movedGrid = value;
                if (movedGrid != null)
                {
                    movedGrid.IsReadOnly = true;
                }
                DataEventPublisher.BeforeChange(this, "MovedSlipCircleGrid");
                movedSlipCircleGrid = value;
                if (movedSlipCircleGrid != null)
                    movedSlipCircleGrid.Owner = this;
                DataEventPublisher.AfterChange(this, "MovedSlipCircleGrid");
            }
        }

        private bool auto;
        public virtual bool Auto
        {
            get
            {
                // StabilityModel is not serialized, and without it Auto reads false whatever value
                // was stored, so the grids of a detached circle stay editable and show their point
                // counts.
                return StabilityModel != null ? auto : false;
            }
            set
            {
                this.SetAndNotify(v => auto = v, value, s => s.Auto);
            }
        }

        private GridOrientation orientation;
        public GridOrientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "Orientation");
                orientation = value;
                DataEventPublisher.AfterChange(this, "Orientation");
            }
        }

        private StabilityModel stabilityModel = null;
        
        [XmlElement("TangentLines")]
        public SlipCircleTangentLine SlipCircleTangentLine
        {
            get
            {
                return slipCircleTangenTLine;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipCircleTangentLine");
                // The previous line is disposed before it is replaced; the new one is then pointed
                // back at this object for its X bounds and given the current model.
                if (slipCircleTangenTLine != null)
                    slipCircleTangenTLine.Dispose();

                slipCircleTangenTLine = value;
                slipCircleTangenTLine.TangentLinesBoundaries = this;
                slipCircleTangenTLine.StabilityModel = StabilityModel;
                DataEventPublisher.AfterChange(this, "SlipCircleTangentLine");
            }
        }

        [XmlIgnore]
        public StabilityModel StabilityModel
        {
            get
            {
                return stabilityModel;
            }
            set
            {
                // No change events are published for the model; it is only stored and passed on to
                // the current tangent line.
                stabilityModel = value;
                if (slipCircleTangenTLine != null)
                {
                    slipCircleTangenTLine.StabilityModel = value;
                }
            }
        }

        public double XLeft
        {
            get
            {
                // Example: with model Left 0, an offset of 3 and a grid or fixed X of 10, the
                // result is max(0, 7) = 7; with an X of 2 it is max(0, -1) = 0, clipped to the
                // geometry.
                if (SlipCircleFixedPoint.UseFixedPoint)
                {
                    return Math.Max(stabilityModel.GeometryData.Left, SlipCircleFixedPoint.XFixed - SlipCircleTangentLine.TangentLineOffset );
                }
                else
                {
                    return Math.Max(stabilityModel.GeometryData.Left, SlipCircleGrid.GridXLeft - SlipCircleTangentLine.TangentLineOffset );
                }
            }
        }

        public double XRight
        {
            get
            {
                if (SlipCircleFixedPoint.UseFixedPoint)
                {
                    // This mirrors XLeft: with model Right 100, an offset of 10 and an X of 95,
                    // the result is min(100, 105) = 100.
                    return Math.Min(stabilityModel.GeometryData.Right, SlipCircleFixedPoint.XFixed + SlipCircleTangentLine.TangentLineOffset);
                }
                else
                {
                    return Math.Min(stabilityModel.GeometryData.Right, SlipCircleGrid.GridXRight + SlipCircleTangentLine.TangentLineOffset);
                }
            }
        }

        #endregion

        public virtual void Dispose()
        {
            // Releases the back references handed out in the constructor and the setters, and
            // disposes the tangent line that this object holds.
            slipCircleGrid.Owner = null;
            movedSlipCircleGrid.Owner = null;
            slipCircleFixedPoint.Owner = null;
            slipCircleTangenTLine.Dispose();
        }
    }
}
