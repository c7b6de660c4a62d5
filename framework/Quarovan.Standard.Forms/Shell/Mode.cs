namespace Quarovan.Standard.Application
{
    /// <summary>
    /// Whether the program shows the input for editing or the results of a calculation.
    /// </summary>
    public enum Mode
    {
        Input,
        Result
    }
}
