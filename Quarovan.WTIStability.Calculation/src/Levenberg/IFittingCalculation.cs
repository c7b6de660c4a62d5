namespace Quarovan.WTIStability.Calculation.Levenberg
{
    /// <summary>
    /// Interface about fitting calculation
    /// </summary>
    public interface IFittingCalculation
    {
        /// <summary>
        /// Compute the fitting results
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        double[] ComputeFittingResult(double[] parameters);
    }
}
