namespace Quarovan.WTIStability
{
    /// <summary>
    /// The stress shown along the slices of a sliding curve.
    /// </summary>
    public enum StressMode
    {
        /// <summary>
        /// No stress: only the curve and its slices.
        /// </summary>
        CurveFlipped,
        TotalStress,
        EffectiveStress,
        ShearStress,
        HydrostaticPorePressure,
        PiezoMetricPorePressure,
        TotalPorePressure,
        DegreeOfConsolidationPorePressure
    }
}
