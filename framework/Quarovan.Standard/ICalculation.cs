namespace Quarovan.Standard
{
    /// <summary>
    /// A calculation engine the desktop program runs: it reports its progress and its intermediate
    /// values through the delegates registered here, and asks for values through GetValuesDelegate.
    /// </summary>
    public interface ICalculation
    {
        CalculationResult RegisterProgress(ProgressDelegate progressDelegate);

        CalculationResult RegisterSetValues(SetValuesDelegate setValuesDelegate);

        CalculationResult RegisterGetValues(GetValuesDelegate getValuesDelegate);
    }
}
