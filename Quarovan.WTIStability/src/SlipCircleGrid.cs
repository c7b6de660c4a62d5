using System.Drawing;
using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Ranges;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// This class contains the calculation grid for SlipCircle calculations.
    /// </summary>
    public class SlipCircleGrid : GeometryObject, IVisibleEnabled
    {
        /// <summary>
        /// Grid points minus one gives intervals. Example: GridXNumber 5 means 4 intervals.
        /// </summary>
        private const int NumberIntervalCorrection = 1;

        private double gridXLeft;
        private double gridXRight;
        private int gridXNumber = 1;
        private double gridZBottom;
        private double gridZTop;
        private int gridZNumber = 1;
        
        private ISlipCircleGridOwner owner;

        /// <summary>
        /// Constructs a instance and initialize the grid color to black.
        /// </summary>
        public SlipCircleGrid()
        {
            // Default colour. SlipCircle's moved grid overrides it with light coral.
            Color = Color.Black;
        }

        /// <summary>
        /// Sets and gets the left X side of the slipcircle grid.
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        [Unit(UnitType.m)]
        public double GridXLeft
        {
            get
            {
                return gridXLeft;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "GridXLeft");
                gridXLeft = value;
                DataEventPublisher.AfterChange(this, "GridXLeft");
            }
        }

        /// <summary>
        /// Sets and gets the right X side of the slipcircle grid.
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        [Unit(UnitType.m)]
        public double GridXRight
        {
            get
            {
                return gridXRight;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "GridXRight");
                gridXRight = value;
                DataEventPublisher.AfterChange(this, "GridXRight");
            }
        }

        /// <summary>
        /// Sets and gets the Z top of the slipcircle grid.
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e5, true, 1e-6)]
        [Unit(UnitType.m)]
        public double GridZTop
        {
            get
            {
                return gridZTop;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "GridZTop");
                gridZTop = value;
                DataEventPublisher.AfterChange(this, "GridZTop");
            }
        }

        /// <summary>
        /// Sets and gets the Z bottom of the slipcircle grid.
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e5, true, 1e-6)]
        [Unit(UnitType.m)]
        public double GridZBottom
        {
            get
            {
                return gridZBottom;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "GridZBottom");
                gridZBottom = value;
                DataEventPublisher.AfterChange(this, "GridZBottom");
            }
        }

        /// <summary>
        /// Sets and gets the number of grid points in X direction of the slipcircle grid.
        /// </summary>
        [Minimum(1, true, 1e-6)]
        [Maximum(50, true, 1e-6)]
        public int GridXNumber
        {
            get
            {
                return gridXNumber;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "GridXNumber");
                gridXNumber = value;
                DataEventPublisher.AfterChange(this, "GridXNumber");
            }
        }

        /// <summary>
        /// Sets and gets the number of grid points in Z direction of the slipcircle grid.
        /// </summary>
        [Minimum(1, true, 1e-6)]
        [Maximum(50, true, 1e-6)]
        public int GridZNumber
        {
            get
            {
                return gridZNumber;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "GridZNumber");
                gridZNumber = value;
                DataEventPublisher.AfterChange(this, "GridZNumber");
            }
        }

        /// <summary>
        /// Sets and gets the number of intervals in Z direction.
        /// </summary>
        public int ZIntervalNumber
        {
            get
            {
                return GridZNumber - NumberIntervalCorrection;
            }
            set
            {
                // Goes through GridZNumber, so change events are raised. Example: 3 intervals
                // stores 4 points.
                GridZNumber = value + NumberIntervalCorrection;
            }
        }

        /// <summary>
        /// Sets and gets the number of intervals in X direction.
        /// </summary>
        public int XIntervalNumber
        {
            get
            {
                return GridXNumber - NumberIntervalCorrection;
            }
            set
            {
                // Goes through GridXNumber, so change events are raised.
                GridXNumber = value + NumberIntervalCorrection;
            }
        }

        /// <summary>
        /// Sets and gets the color of the slipcirclegrid.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Sets or gets the readonly state of the slipcirclegrid.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Sets and gets the owner of the slipcirclegrid
        /// </summary>
        [XmlIgnore]
        public ISlipCircleGridOwner Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        /// <summary>
        /// Arguments run left, right, bottom, top. The edges are not ordered here.
        /// </summary>
        public override GeometryBounds GetGeometryBounds()
        {
            return new GeometryBounds(GridXLeft, GridXRight, GridZBottom, GridZTop);
        }

        /// <summary>
        /// Returns true if the point is within the object bb, false otherwise.
        /// Can be used by picking
        /// </summary>
        /// <param name="point">The <see cref="Point3D"/></param>
        /// <param name="tolerance">Tolerance</param>
        /// <returns></returns>
        public override bool ContainsPoint(Point3D point, double tolerance)
        {
            var bounds = GetGeometryBounds();
            // A single row or column may have no width or height to pick. The box is then widened
            // by the tolerance on every side. Example: tolerance 0.1 turns X 0..10, Z 2..2 into X
            // -0.1..10.1, Z 1.9..2.1.
            if (GridXNumber == 1 || GridZNumber == 1)
            {
                bounds = new GeometryBounds(bounds.Left - tolerance, bounds.Right + tolerance, bounds.Bottom - tolerance, bounds.Top + tolerance);
            }

            return bounds.ContainsPoint(point.X, point.Z);
        }

        /// <summary>
        /// The point counts are hidden while the owning slip circle places its grid automatically;
        /// only the extent of the grid is shown then.
        /// </summary>
        public bool IsVisible(string property)
        {
            return !(IsAutomatic && (property == "GridXNumber" || property == "GridZNumber"));
        }

        /// <summary>
        /// A read-only or automatically placed grid cannot be edited.
        /// </summary>
        public bool IsEnabled(string property)
        {
            return !IsReadOnly && !IsAutomatic;
        }

        private bool IsAutomatic
        {
            get
            {
                var slipCircle = Owner as SlipCircle;
                return slipCircle != null && slipCircle.Auto;
            }
        }
    }
}
