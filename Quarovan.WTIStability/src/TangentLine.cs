/*
 * Holds a single tangent-line height that publishes change events, prints with three decimals and
 * sorts from highest to lowest.
 */
using System;
using System.Xml.Serialization;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Language;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    public class TangentLine : IComparable<TangentLine>
    {
        private double height;

        public TangentLine() { }

        public TangentLine(double height)
        {
            // The constructor writes the field directly, so no change events are published.
            this.height = height;
        }

        #region Properties

        [Unit(UnitType.Depth)]
        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "Height");
                height = value;
                DataEventPublisher.AfterChange(this, "Height");
            }
        }

        #endregion

        public override string ToString()
        {
            return Height.ToString("F3");
        }
        public int CompareTo(TangentLine other)
        {
            // Negating the comparison reverses the order, so heights 2 and 5 sort as 5 then 2.
            return -Height.CompareTo(other.Height);
        }
    }
}
