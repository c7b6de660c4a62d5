namespace Quarovan.Standard.Calculate
{
    /// <summary>
    /// Base of the calculation engines that run a model in-process.
    /// </summary>
    public abstract class Calculation
    {
    }
}
