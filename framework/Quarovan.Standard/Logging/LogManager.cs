using System.Collections.Generic;

namespace Quarovan.Standard.Logging
{
    /// <summary>
    /// Collects the log messages of the running program in the order they were added.
    /// </summary>
    public static class LogManager
    {
        private static readonly List<LogMessage> messages = new List<LogMessage>();

        /// <summary>
        /// A copy of the messages logged so far.
        /// </summary>
        public static IEnumerable<LogMessage> Messages
        {
            get
            {
                lock (messages)
                {
                    return messages.ToArray();
                }
            }
        }

        public static void Add(LogMessage message)
        {
            lock (messages)
            {
                messages.Add(message);
            }
        }
    }
}
