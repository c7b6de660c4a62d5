/*
 * A SlidingCurve described by a horizontal plane at level Z between XLeft and XRight. It also
 * records a horizontal force at each end and a resisting force. The constructor gives it a fixed,
 * unlocalized Name.
 */
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    public class SlidingHorizontalPlane : SlidingCurve
    {
        public SlidingHorizontalPlane()
        {
            Name = "Sliding horizontal plane";
        }

        [Unit(UnitType.Distance)]
        public double XLeft { get; set; }
        [Unit(UnitType.Distance)]
        public double XRight { get; set; }
        [Unit(UnitType.Distance)]
        public double Z { get; set; }

        [Unit(UnitType.Force)]
        public double HorizontalForceLeft { get; set; }

        [Unit(UnitType.Force)]
        public double HorizontalForceRight { get; set; }

        [Unit(UnitType.Force)]
        public double ResistingForce { get; set; }
    }
}
