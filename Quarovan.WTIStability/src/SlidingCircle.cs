/*
 * Circular slip surface defined by a centre and a radius, with the moment totals of a stability
 * calculation stored next to it. Every moment value is plain storage filled in from outside the
 * class. The only derived value is Name, built from the centre and the height of the circle's
 * lowest point.
 */
using System;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    [Serializable]
    public class SlidingCircle : SlidingCurve
    {
        // --- private fields ---------------------

        private Point2D center;
        /// <summary>
        /// The moment fields are only stored and returned here; nothing in this class reads them
        /// for a calculation.
        /// </summary>
        private double drivingMoment;
        private double endSectionMoment;
        private double horizontalQuakeMoment;
        private double loadMoment;
        private double nailMoment;
        private double radius;
        private double resistingMoment;
        private double resistingMomentUniterated;
        private double soilMoment;

        private double textileMoment;
        private double watermoment;

        // --- constructor -------------------------

        public SlidingCircle()
        {
            // The centre gets a value at construction, so CircleCenterX and CircleCenterY can be
            // read before a centre is assigned.
            this.center = new Point2D();
            // Goes through the overriding Name setter, which passes the text on to the base.
            Name = "Sliding Circle";
        }

        // --- public properties ----------------

        public Point2D Center
        {
            get { return center; }
            set { this.center = value; }
        }

        [UnitAttribute(UnitType.Length)]
        public double CircleCenterX
        {
            get { return center.X; }
        }

        [UnitAttribute(UnitType.Length)]
        public double CircleCenterY
        {
            get { return center.Y; }
        }

        [UnitAttribute(UnitType.Length)]
        public double Radius
        {
            get
            { return radius; }
            set { radius = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double DrivingMoment
        {
            get
            { return drivingMoment; }
            set { drivingMoment = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double EndSectionMoment
        {
            get
            { return endSectionMoment; }
            set { endSectionMoment = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double HorizontalQuakeMoment
        {
            get { return horizontalQuakeMoment; }
            set { horizontalQuakeMoment = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double LoadMoment
        {
            get
            { return loadMoment; }
            set { loadMoment = value; }
        }
        [UnitAttribute(UnitType.Moment)]
        public double NailMoment
        {
            get
            { return nailMoment; }
            set { nailMoment = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double ResistingMoment
        {
            get
            { return resistingMoment; }
            set { resistingMoment = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double ResistingMomentUniterated
        {
            get { return resistingMomentUniterated; }
            set { resistingMomentUniterated = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double SoilMoment
        {
            get
            { return soilMoment; }
            set { soilMoment = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double TextileMoment
        {
            get
            { return this.textileMoment; }
            set { this.textileMoment = value; }
        }

        [UnitAttribute(UnitType.Moment)]
        public double WaterMoment
        {
            get
            { return watermoment; }
            set { watermoment = value; }
        }

        #region IName Members
        [System.Xml.Serialization.XmlIgnore]  // circle has no local name. must be public for xml serialization, to be changed afterwards.
        public override string Name
        {
            // The name ignores any stored text and is rebuilt on every read: centre (10, 5) with
            // radius 8 gives "(10.000, 5.000) / -3.000", where the last number is CircleCenterY -
            // Radius, the lowest point of the circle.
            get { return string.Format("({0:F3}, {1:F3}) / {2:F3}", CircleCenterX, CircleCenterY, CircleCenterY - Radius); }
            // Stored on the base only; the getter above never returns it.
            set { base.Name = value; }
        }
        #endregion
    }
}
