namespace Quarovan.Standard.Logging
{
    /// <summary>
    /// A message for the user about an object, e.g. why a calculation step was skipped.
    /// </summary>
    public class LogMessage
    {
        public LogMessage(LogMessageType messageType, object subject, string message)
        {
            MessageType = messageType;
            Subject = subject;
            Message = message;
        }

        public LogMessageType MessageType { get; private set; }

        public object Subject { get; private set; }

        public string Message { get; private set; }
    }
}
