using Quarovan.Standard.Logging;

namespace Quarovan.Standard
{
    /// <summary>
    /// Reports the progress of a calculation, from 0 to 1.
    /// </summary>
    public delegate void ProgressDelegate(double progress);

    /// <summary>
    /// Hands an intermediate value of a calculation, named by its identification, to the caller.
    /// </summary>
    public delegate void SetValuesDelegate(object identification, object values);

    /// <summary>
    /// Asks the caller for the values named by the identification.
    /// </summary>
    public delegate object GetValuesDelegate(object identification);

    /// <summary>
    /// Asks the caller whether the user stopped the calculation.
    /// </summary>
    public delegate bool UserAbortDelegate();

    /// <summary>
    /// Hands a message of the calculation to the caller.
    /// </summary>
    public delegate void SendMessageDelegate(LogMessage message);

    /// <summary>
    /// Hands a line of debug information of the calculation to the caller.
    /// </summary>
    public delegate void SendDebugInfodelegate(string info);
}
