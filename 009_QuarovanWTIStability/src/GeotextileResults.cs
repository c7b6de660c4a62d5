namespace Quarovan.WTIStability
{
    /// <summary>
    /// The result of one geotextile crossed by a sliding curve.
    /// </summary>
    public class GeotextileResults
    {
    }
}
