namespace Quarovan.Standard.Calculate
{
    /// <summary>
    /// Base of the calculation engines that run a model in-process. The desktop program registers
    /// its delegates here; the engine reports progress and intermediate values through them.
    /// </summary>
    public abstract class Calculation : ICalculation
    {
        /// <summary>
        /// Takes the progress, from 0 to 1; null when none is registered.
        /// </summary>
        protected ProgressDelegate Progress { get; private set; }

        /// <summary>
        /// Takes intermediate values, e.g. the best slip curve so far; null when none is registered.
        /// </summary>
        protected SetValuesDelegate SetValues { get; private set; }

        /// <summary>
        /// Gives values the program holds for the run; null when none is registered.
        /// </summary>
        protected GetValuesDelegate GetValues { get; private set; }

        public CalculationResult RegisterProgress(ProgressDelegate progressDelegate)
        {
            Progress = progressDelegate;
            return CalculationResult.Success;
        }

        public CalculationResult RegisterSetValues(SetValuesDelegate setValuesDelegate)
        {
            SetValues = setValuesDelegate;
            return CalculationResult.Success;
        }

        public CalculationResult RegisterGetValues(GetValuesDelegate getValuesDelegate)
        {
            GetValues = getValuesDelegate;
            return CalculationResult.Success;
        }
    }
}
