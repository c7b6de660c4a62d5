namespace Quarovan.WTIStability
{
    /// <summary>
    /// The kinds of stability objects the geometry editor inserts with clicks.
    /// </summary>
    public enum StabilityType
    {
        LineLoad,
        Nail,
        UniformLoad,
        CalculationArea,
        SlipPlane,
        ReferenceLevel,
        TreeOnSlope,
        CalculationGrid,
        UpliftVanCalculationGrid,
        FixedPoint,
        ForbiddenLine,
        Geotextile
    }
}
