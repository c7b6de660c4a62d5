using System;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The vertical stresses at one level of a vertical through the soil profile. Levels sort from
    /// the top down.
    /// </summary>
    public class GeometryLevelStress : IComparable<GeometryLevelStress>
    {
        [Unit(UnitType.Height)]
        public double Z { get; set; }

        /// <summary>
        /// The total vertical stress: the weight of soil and free water above the level.
        /// </summary>
        [Unit(UnitType.Stress)]
        public double TotalPressure { get; set; }

        /// <summary>
        /// The hydrostatic pressure below the phreatic line.
        /// </summary>
        [Unit(UnitType.Stress)]
        public double WaterPressure { get; set; }

        public int CompareTo(GeometryLevelStress other)
        {
            return other.Z.CompareTo(Z);
        }
    }
}
