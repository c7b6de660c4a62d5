namespace Quarovan.Standard.Logging
{
    /// <summary>
    /// The severity of a log message.
    /// </summary>
    public enum LogMessageType
    {
        Error,
        Warning,

        /// <summary>
        /// A calculation step was stopped before it gave a result.
        /// </summary>
        Aborted
    }
}
