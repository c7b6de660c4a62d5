namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The make-up of dike body and subsoil, which decides how the phreatic and head lines run.
    /// </summary>
    public enum DikeSoilScenario
    {
        ClayDikeOnClay,
        SandDikeOnClay,
        ClayDikeOnSand,
        SandDikeOnSand,
        HomogeneousClay
    }
}
