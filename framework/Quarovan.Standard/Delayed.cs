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
        private static int delayDepth;

        /// <summary>
        /// Holds back all invoked work until the matching <see cref="EndDelay"/>, e.g. while a group
        /// of changes is made.
        /// </summary>
        public static void BeginDelay()
        {
            delayDepth++;
        }

        /// <summary>
        /// Ends a delay; when the outermost delay ends outside event handling, the waiting work runs.
        /// </summary>
        public static void EndDelay()
        {
            delayDepth--;
            if (delayDepth == 0 && !DataEventPublisher.IsPublishing)
            {
                RunPending();
            }
        }

        /// <summary>
        /// Runs the action now when no event is being handled; otherwise after the outermost event
        /// has been handled. An action that is already waiting is not queued twice.
        /// </summary>
        public static void Invoke(Action action)
        {
            if (!DataEventPublisher.IsPublishing && delayDepth == 0)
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
            if (delayDepth > 0)
            {
                return;
            }
            while (pending.Count > 0)
            {
                Action action = pending[0];
                pending.RemoveAt(0);
                action();
            }
        }
    }
}
