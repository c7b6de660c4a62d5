namespace Quarovan.Geotechnics
{
    /// <summary>
    /// How the shear strength of a soil is determined.
    /// </summary>
    public enum ShearStrengthModel
    {
        DrySoilWeightCPhi,
        PreconsolidationStress,

        /// <summary>
        /// The undrained shear strength is measured: CuTop to CuBottom over the layer.
        /// </summary>
        SuFieldStrengthDirect,
        CPhiSoil,
        IncreaseOfCuWithDepth,
        IncreaseOfCuWithDepthIn3LinesRelative,
        IncreaseOfCuWithDepthIn3Lines,
        StressState,
        Uplift,

        /// <summary>
        /// The models that classic model files name by the codes 1 to 6.
        /// </summary>
        SHANSEP,
        SuCalc,
        Bishop,
        BishopBяrenbrock,
        BishopBяrenbrockM1,
        BishopBяrenbrockM2
    }
}
