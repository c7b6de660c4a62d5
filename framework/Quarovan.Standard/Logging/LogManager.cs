using System.Collections.Generic;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard.Logging
{
    /// <summary>
    /// Collects the log messages of the running program in the order they were added.
    /// </summary>
    public static class LogManager
    {
        private static List<LogMessage> messages = new List<LogMessage>();

        /// <summary>
        /// The list the messages are logged in; the desktop program points it at the messages of the
        /// open project, and the views of the log then show that list.
        /// </summary>
        public static List<LogMessage> Messages
        {
            get { return messages; }
            set
            {
                messages = value ?? new List<LogMessage>();
                DataEventPublisher.DataListModified(messages);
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
