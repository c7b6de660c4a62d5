namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The stability model (slip plane shape and limit equilibrium method) of a calculation.
    /// </summary>
    public enum ModelOptions
    {
        Bishop,
        Spencer,
        Fellenius,
        UpliftVan,
        UpliftSpencer,
        BishopProbabilityRandomField,
        HorizontalBalance,
        SlipPlaneMoreAngles,
        PipingModel,
        SpencerGeneralizedLimitEquilibrium,
        BishopLoaded,
        SpencerLoaded
    }
}
