using System;
using System.Xml.Serialization;
using Quarovan.Mathematics;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    public class SlidingDualCircle : SlidingCurve
    {
        private Point2D activeCircle = new Point2D();
        private Point2D passiveCircle = new Point2D();

        private bool hasWig = false;
        private bool leftCircleIsActive = true;
        /// <summary>
        /// -1 means "not yet computed". The first read of LeftNumber or RightNumber fills both
        /// through UpdateHorizontalPart, and the values are kept after that.
        /// </summary>
        private int leftNumber = -1;
        private int rightNumber = -1;
        private double tangentLine = 0;

        #region Properties

        [UnitAttribute(UnitType.Force)]
        public double ActiveForce0 { get; set; }

        [UnitAttribute(UnitType.Force)]
        public double PassiveForce0 { get; set; }

        [UnitAttribute(UnitType.Force)]
        public double HorizontalForce0 { get; set; }

        [UnitAttribute(UnitType.Force)]
        public double ActiveForce { get; set; }

        [UnitAttribute(UnitType.Force)]
        public double PassiveForce { get; set; }

        [UnitAttribute(UnitType.Force)]
        public double HorizontalForce { get; set; }

        [UnitAttribute(UnitType.MomentPerWidth)]
        public double DrivingMomentActive { get; set; }

        [UnitAttribute(UnitType.MomentPerWidth)]
        public double ResistingMomentActive { get; set; }

        [UnitAttribute(UnitType.MomentPerWidth)]
        public double DrivingMomentPassive { get; set; }

        [UnitAttribute(UnitType.MomentPerWidth)]
        public double ResistingMomentPassive { get; set; }

        [UnitAttribute(UnitType.Width)]
        public double ActiveCircleCenterX
        {
            get
            {
                return activeCircle.X;
            }
        }

        [UnitAttribute(UnitType.Width)]
        public double ActiveCircleCenterY
        {
            get
            {
                return activeCircle.Y;
            }
        }

        [UnitAttribute(UnitType.Width)]
        public double ActiveRadius
        {
            get; set;
        }

        [UnitAttribute(UnitType.Width)]
        public double PassiveCircleCenterX
        {
            get
            {
                return passiveCircle.X;
            }
        }

        [UnitAttribute(UnitType.Width)]
        public double PassiveCircleCenterY
        {
            get
            {
                return passiveCircle.Y;
            }
        }

        [UnitAttribute(UnitType.Width)]
        public double PassiveRadius
        {
            get; set;
        }


        public Point2D ActiveCircle
        {
            get { return activeCircle; }
            set { activeCircle = value; }
        }

        public Point2D PassiveCircle
        {
            get { return passiveCircle; }
            set { passiveCircle = value; }
        }

        public double TangentLine
        {
            get { return tangentLine; }
            set { tangentLine = value; }
        }

        public bool HasWig
        {
            get { return hasWig; }
            set { hasWig = value; }
        }

        [XmlIgnore]
        public override string Name
        {
            get
            {
                // The third value is the lowest point of the active circle, its center Y minus its
                // radius. A center Y of 5 and a radius of 8 gives -3.000.
                return string.Format(
                   "({0:F3}, {1:F3}) / {2:F3} / ({3:F3}, {4:F3})",
                   this.ActiveCircleCenterX,
                   this.ActiveCircleCenterY,
                   this.ActiveCircleCenterY - this.ActiveRadius,
                   this.PassiveCircleCenterX,
                   this.PassiveCircleCenterY);
            }
            // The getter builds its text from the circle data and never reads base.Name, so a name
            // set here is not what this property returns.
            set { base.Name = value; }
        }

        /// <summary>
        /// If this dualcircle failure plane represents a wedge, the wedge will consists of a left circle segment and
        /// a right circle segment. LeftCircleIsActive means the left circle segment will move toward the right and the
        /// right circle segment will stay in place, i.e. the left circle segment is the active wedge, which was until now
        /// "Active circle" slicing. When false, the vice versa, which was "Passive circle" until now.
        /// </summary>
        public bool LeftCircleIsActive
        {
            get { return leftCircleIsActive; }
            set { leftCircleIsActive = value; }
        }

        /// <summary>
        /// Number of the first (most left) slice of the wedge elements in this dual circle. Zero based.
        /// </summary>
        public int LeftNumber
        {
            get
            {
                // With no slices, UpdateHorizontalPart leaves rightNumber at -1, so every later
                // read of RightNumber repeats the search.
                if (leftNumber == -1)
                    UpdateHorizontalPart();
                return leftNumber;
            }
        }

        /// <summary>
        /// Number of the last (most right) slice of the wedge elements in this dual circle.
        /// </summary>
        public int RightNumber
        {
            get
            {
                if (rightNumber == -1)
                    UpdateHorizontalPart();
                return rightNumber;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the slices that bound the horizontal part. These are the slice whose right edge
        /// lies at the left center and the slice whose left edge lies at the right center, each
        /// within 0.001. With centers at X 10 and 14 and slices 1 wide starting at X 5, this gives
        /// LeftNumber 4 and RightNumber 9.
        /// </summary>
        private void UpdateHorizontalPart()
        {
            // Calculate left and right indices based on the X-coordinate of the two circle centers
            double centerX = this.PassiveCircle.X;
            double centerA = this.ActiveCircle.X;

            double centerLeft, centerRight;

            // The 1e-9 margin makes the active center the left one when both centers share the
            // same X.
            if (centerA < centerX + 1e-9)
            {
                centerLeft = centerA;
                centerRight = centerX;
            }
            else
            {
                centerLeft = centerX;
                centerRight = centerA;
            }

            // Without a match the full slice range is used. With several matches the last one
            // wins.
            leftNumber = 0;
            rightNumber = this.Slices.Count - 1;

            for (int s = 0; s < this.Slices.Count; s++)
            {
                if (Math.Abs(centerLeft - this.Slices[s].TopRight.X) < 0.001)
                {
                    leftNumber = s;
                }
                if (Math.Abs(centerRight - this.Slices[s].TopLeft.X) < 0.001)
                {
                    rightNumber = s;
                }
            }
        }

        #endregion
    }
}
