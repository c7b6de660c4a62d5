namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The shear or lateral stress curve of a nail.
    /// </summary>
    public class ShearStressCurve
    {
    }
}
