namespace Quarovan.WTIStability
{
    /// <summary>
    /// The Levenberg-Marquardt settings of the stability model for slip circle and slip plane
    /// optimizations.
    /// </summary>
    public class LevenbergMarquardtOptions
    {
    }
}
