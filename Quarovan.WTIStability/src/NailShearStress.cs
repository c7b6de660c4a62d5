namespace Quarovan.WTIStability
{
    /// <summary>
    /// How the shear stress along a nail is determined: from the soil (Suklje) or from the
    /// ultimate shear stress curve of the nail.
    /// </summary>
    public enum NailShearStress
    {
        Suklje,
        Ultimate
    }
}
