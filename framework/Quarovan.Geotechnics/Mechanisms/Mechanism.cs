namespace Quarovan.Geotechnics.Mechanisms
{
    /// <summary>
    /// A failure mechanism of a dike.
    /// </summary>
    public enum Mechanism
    {
        MacrostabilityInwards,
        Piping,
        PipingSurfaceErosion
    }
}
