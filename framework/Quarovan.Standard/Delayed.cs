using System;
using System.Collections.Generic;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard
{
    /// <summary>
    /// Defers work that is asked for while change events are being handled until all handlers have
    /// finished, so the work runs once on the final state instead of inside each notification.
    /// </summary>
    public static class Delayed
    {
        private static readonly List<Action> pending = new List<Action>();

        /// <summary>
        /// Runs the action now when no event is being handled; otherwise after the outermost event
        /// has been handled. An action that is already waiting is not queued twice.
        /// </summary>
        public static void Invoke(Action action)
        {
            if (!DataEventPublisher.IsPublishing)
            {
                action();
                return;
            }

            if (!pending.Contains(action))
            {
                pending.Add(action);
            }
        }

        internal static void RunPending()
        {
            while (pending.Count > 0)
            {
                Action action = pending[0];
                pending.RemoveAt(0);
                action();
            }
        }
    }
}
