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
        SpencerLoaded,
        Uplift,
        UpliftVanPiping,

        /// <summary>
        /// Circles on a base surface; with Bishop and Fellenius one of the classic circle-grid models.
        /// </summary>
        BaseSurface,

        /// <summary>
        /// Uplift-Van with a particle search over the two grids.
        /// </summary>
        UpliftVanParticle
    }
}
