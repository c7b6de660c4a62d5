using System;

namespace Quarovan.Standard.Units
{
    /// <summary>
    /// The kind of quantity a property holds, and for angles the unit the value is stored in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UnitAttribute : Attribute
    {
        public UnitAttribute(UnitType unitType = UnitType.None, GeometryAngleUnit angleUnit = GeometryAngleUnit.Degree)
        {
            UnitType = unitType;
            AngleUnit = angleUnit;
        }

        public UnitType UnitType { get; private set; }

        public GeometryAngleUnit AngleUnit { get; private set; }
    }
}
