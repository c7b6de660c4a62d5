namespace Quarovan.Standard.Logging
{
    /// <summary>
    /// The severity of a log message.
    /// </summary>
    public enum LogMessageType
    {
        Error,
        Warning
    }
}
