/*
 * Gathers the inputs for an Uplift-Van slip plane: left and right calculation grids, a tangent
 * line, an active side and a model option. The constructor names these parts and registers this
 * object as the grids' owner and as the tangent line's boundary source. XLeft and XRight take the
 * union of both grids' X spans, widen it by the tangent-line offset and clip it to the model
 * geometry. StabilityModel is not serialized and is passed to the tangent line whenever either one
 * changes.
 */
using System;
using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Class containing data of an Uplift-Van slip plane calculation
    /// </summary>
    public class SlipPlaneUpliftVan : GeometryObject, ITangentLinesBoundaries, ISlipCircleGridOwner, IDisposable
    {
        private SlipCircleGrid leftGrid = new SlipCircleGrid();
        private SlipCircleGrid rightGrid = new SlipCircleGrid();
        private ActiveSideType activeSide;

        private ModelOptions modelOption;

        private StabilityModel stabilityModel;

        private SlipCircleTangentLine tangentLine = new SlipCircleTangentLine();

        /// <summary>
        /// Initializes all calculation variables.
        /// </summary>
        public SlipPlaneUpliftVan()
        {
            // The field initializers have already created the grids and the line; this block only
            // names and wires them, inside InvokeWithoutPublishingEvents.
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                leftGrid.Name = "Calculation grid - Left";
                rightGrid.Name = "Calculation grid - Right";
                tangentLine.Name = "Calculation Tangent Lines";
                tangentLine.TangentLinesBoundaries = this;
                // This owner is not a SlipCircle, so SlipCircleGrid.IsAutomatic is false for these
                // grids, and only IsReadOnly can lock them.
                leftGrid.Owner = this;
                rightGrid.Owner = this;
            });
        }

        #region Properties


        [XmlElement("LeftGrid")]
        public SlipCircleGrid SlipPlaneLeftGrid
        {
            get
            {
                return leftGrid;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipPlaneLeftGrid");
                leftGrid = value;
                // An assigned grid, for instance one read from XML, is re-owned so that its Owner
                // points here.
                leftGrid.Owner = this;
                DataEventPublisher.AfterChange(this, "SlipPlaneLeftGrid");
            }
        }

        [XmlElement("RightGrid")]
        public SlipCircleGrid SlipPlaneRightGrid
        {
            get
            {
                return rightGrid;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipPlaneRightGrid");
                rightGrid = value;
                rightGrid.Owner = this;
                DataEventPublisher.AfterChange(this, "SlipPlaneRightGrid");
            }
        }

        /// <summary>
        /// This is the explicit ISlipCircleGridOwner member; it and the public
        /// SlipCircleTangentLine both return SlipPlaneTangentLine, so every path reaches the same
        /// line.
        /// </summary>
        SlipCircleTangentLine ISlipCircleGridOwner.SlipCircleTangentLine
        {
            get { return SlipPlaneTangentLine; }
        }

        [XmlElement("TangentLines")]
        public SlipCircleTangentLine SlipPlaneTangentLine
        {
            get
            {
                return tangentLine;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipPlaneTangentLine");
                // The old line is disposed before it is replaced; the new one gets this object as
                // its boundaries and also the current model.
                if (tangentLine != null)
                    tangentLine.Dispose();

                tangentLine = value;
                tangentLine.TangentLinesBoundaries = this;
                tangentLine.StabilityModel = StabilityModel;
                DataEventPublisher.AfterChange(this, "SlipPlaneTangentLine");
            }
        }

        /// <summary>
        /// Sets and gets the <see cref="ModelOptions"/> to use in the calculation.
        /// </summary>
        [XmlIgnore]
        public ModelOptions ModelOption
        {
            get
            {
                return modelOption;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "ModelOption");
                // ModelOption is marked XmlIgnore, so unlike ActiveSide it is not written to XML
                // and holds its default after loading.
                modelOption = value;
                DataEventPublisher.AfterChange(this, "ModelOption");
            }
        }

        /// <summary>
        /// Sets and gets indicator whether to use all values of active
        /// or passive side, or to use all values.
        /// </summary>
        public ActiveSideType ActiveSide
        {
            get
            {
                return activeSide;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "ActiveSide");
                activeSide = value;
                DataEventPublisher.AfterChange(this, "ActiveSide");
            }
        }

        /// <summary>
        /// Sets and gets the <see cref="StabilityModel"/> to use in the calculation.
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
                // The model is stored without change events and forwarded to the tangent line.
                stabilityModel = value;
                if (tangentLine != null)
                {
                    tangentLine.StabilityModel = value;
                }
            }
        }

        public SlipCircleTangentLine SlipCircleTangentLine
        {
            get
            {
                return SlipPlaneTangentLine;
            }
        }

        public double XLeft
        {
            get
            {
                // Example: grids starting at X 10 and 30, with an offset of 4 and model Left 0,
                // give max(0, min(10, 30) - 4) = 6.
                return Math.Max(StabilityModel.GeometryData.Left, Math.Min(SlipPlaneLeftGrid.GridXLeft, SlipPlaneRightGrid.GridXLeft) - SlipCircleTangentLine.TangentLineOffset );
            }
        }

        public double XRight
        {
            get
            {
                // Example: grids ending at X 20 and 40, with an offset of 4 and model Right 50,
                // give min(50, max(20, 40) + 4) = 44.
                return Math.Min(StabilityModel.GeometryData.Right, Math.Max(SlipPlaneLeftGrid.GridXRight, SlipPlaneRightGrid.GridXRight) + SlipCircleTangentLine.TangentLineOffset );
            }
        }

        #endregion
        public virtual void Dispose()
        {
            // Only the tangent line is disposed; the grids keep their Owner reference.
            tangentLine.Dispose();
        }
    }
}
