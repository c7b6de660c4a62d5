namespace Quarovan.WTIStability
{
    /// <summary>
    /// How the lateral stress on a nail is determined: from the soil (Brinch Hansen) or from the
    /// ultimate lateral stress curve of the nail.
    /// </summary>
    public enum NailLateralStress
    {
        BrinchHansen,
        Ultimate
    }
}
