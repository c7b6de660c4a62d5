namespace Quarovan.Standard.Units
{
    /// <summary>
    /// The kind of quantity a property holds; decides the unit it is shown in.
    /// </summary>
    public enum UnitType
    {
        None,
        Count,
        Dimensionless,
        Fraction,
        Probability,
        RelativeUnitless,
        Length,
        LengthMeter,
        LengthMillimeter,
        Distance,
        Height,
        Width,
        Depth,
        m,
        mOrdnance,
        Angle,
        Degree,
        DegreesReal,
        SlopeAngle,
        StrengthAngle,
        Force,
        ForceWidth,
        Moment,
        MomentPerWidth,
        Stress,
        FlexuralRigidity
    }
}
