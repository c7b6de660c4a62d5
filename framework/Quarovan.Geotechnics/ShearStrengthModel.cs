namespace Quarovan.Geotechnics
{
    /// <summary>
    /// How the shear strength of a soil is determined.
    /// </summary>
    public enum ShearStrengthModel
    {
        DrySoilWeightCPhi,
        PreconsolidationStress
    }
}
