using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq.Expressions;
using Quarovan.Standard.EventPublisher.Enum;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard.EventPublisher
{
    /// <summary>
    /// Publishes data changes of the model to everyone listening (views, undo, dependent objects).
    /// Objects publish before and after they change a property; list owners publish list changes.
    /// </summary>
    public static class DataEventPublisher
    {
        private static readonly Dictionary<object, List<object>> childObjectListeners = new Dictionary<object, List<object>>(ReferenceComparer.Instance);
        private static int stopCount;
        private static int publishDepth;

        public static event EventHandler<PublishEventArgs> OnBeforeChange;

        public static event EventHandler<PublishEventArgs> OnAfterChange;

        public static event EventHandler<PublishEventArgs> OnChanged;

        public static event EventHandler<PublishEventArgs> OnDataListModified;

        public static event EventHandler<PublishEventArgs> OnCreated;

        public static event EventHandler<PublishEventArgs> OnDeleted;

        public static event EventHandler<PublishEventArgs> OnSelectionChanged;

        public static event EventHandler<PublishEventArgs> OnRefreshView;

        public static event EventHandler<PublishEventArgs> OnLoaded;

        public static event EventHandler<PublishEventArgs> OnOpenRequest;

        public static event EventHandler<PublishEventArgs> OnActionCompleted;

        [ThreadStatic]
        private static bool publishStoppedOnThread;

        /// <summary>
        /// True while <see cref="InvokeWithoutPublishingEvents"/> runs an action, or while publishing is
        /// switched off on the calling thread; nothing is published then. Switching it off holds for
        /// the calling thread only, so a calculation thread can work on the model quietly while the
        /// user interface thread keeps publishing.
        /// </summary>
        public static bool IsDataEventPublishStopped
        {
            get { return stopCount > 0 || publishStoppedOnThread; }
            set { publishStoppedOnThread = value; }
        }

        /// <summary>
        /// True while listeners are handling an event.
        /// </summary>
        internal static bool IsPublishing
        {
            get { return publishDepth > 0; }
        }

        /// <summary>
        /// Runs the action without publishing any event, e.g. for bulk changes.
        /// </summary>
        public static void InvokeWithoutPublishingEvents(Action action)
        {
            Interlocked.Increment(ref stopCount);
            try
            {
                action();
            }
            finally
            {
                Interlocked.Decrement(ref stopCount);
            }
        }

        /// <summary>
        /// The sender is about to change; objects name what changes (usually the property).
        /// </summary>
        public static void BeforeChange(object sender, params object[] objects)
        {
            Publish(OnBeforeChange, sender, objects);
        }

        /// <summary>
        /// The sender is about to change the selected property.
        /// </summary>
        public static void BeforeChange<T>(T sender, Expression<Func<T, object>> property)
        {
            BeforeChange(sender, PropertyName.Of(property));
        }

        /// <summary>
        /// The sender has changed; objects name what changed (usually the property).
        /// </summary>
        public static void AfterChange(object sender, params object[] objects)
        {
            Publish(OnAfterChange, sender, objects);
            PublishToParents(sender);
        }

        /// <summary>
        /// The sender has changed the selected property.
        /// </summary>
        public static void AfterChange<T>(T sender, Expression<Func<T, object>> property)
        {
            AfterChange(sender, PropertyName.Of(property));
        }

        /// <summary>
        /// The sender (an object, or a type for all its instances) changed and should be shown anew.
        /// </summary>
        public static void Changed(object sender, params object[] objects)
        {
            Publish(OnChanged, sender, objects);
            PublishToParents(sender);
        }

        /// <summary>
        /// Items were added to or removed from the list; objects are the items concerned, if known.
        /// </summary>
        public static void DataListModified(object list, params object[] objects)
        {
            Publish(OnDataListModified, list, objects);
        }

        public static void Create(object sender, params object[] objects)
        {
            Publish(OnCreated, sender, objects);
        }

        public static void Delete(object sender, params object[] objects)
        {
            Publish(OnDeleted, sender, objects);
        }

        public static void SelectionChanged(object sender, params object[] objects)
        {
            Publish(OnSelectionChanged, sender, objects);
        }

        /// <summary>
        /// Selects the sender; this form fits a one-argument delegate that is invoked on another thread.
        /// </summary>
        public static void SelectionChanged(object sender)
        {
            Publish(OnSelectionChanged, sender, new object[0]);
        }

        /// <summary>
        /// The sender (e.g. a model) has been loaded or newly created; views take it as their data.
        /// </summary>
        public static void Loaded(object sender, params object[] objects)
        {
            Publish(OnLoaded, sender, objects);
        }

        /// <summary>
        /// Asks the program to open the data of the sender (an object, or a type for all its
        /// instances), e.g. in a table.
        /// </summary>
        public static void OpenRequest(object sender, params object[] objects)
        {
            Publish(OnOpenRequest, sender, objects);
        }

        /// <summary>
        /// A user action, which may have made several changes, is complete.
        /// </summary>
        public static void ActionCompleted()
        {
            Publish(OnActionCompleted, null, new object[0]);
        }

        /// <summary>
        /// Asks the views to redraw; a null sender means all views.
        /// </summary>
        public static void DoRefreshView(object sender, params object[] objects)
        {
            Publish(OnRefreshView, sender, objects);
        }

        /// <summary>
        /// Registers the listener for the events of the senders, in the given relation. The
        /// publisher keeps the listener until <see cref="RemoveListenerForSenders"/> is called.
        /// </summary>
        public static void AddListenerForSenders(EventType eventType, object listener, IEnumerable<object> senders)
        {
            lock (childObjectListeners)
            {
                foreach (object sender in senders)
                {
                    List<object> listeners;
                    if (!childObjectListeners.TryGetValue(sender, out listeners))
                    {
                        listeners = new List<object>();
                        childObjectListeners.Add(sender, listeners);
                    }

                    if (!listeners.Contains(listener))
                    {
                        listeners.Add(listener);
                    }
                }
            }
        }

        public static void RemoveListenerForSenders(EventType eventType, object listener, IEnumerable<object> senders)
        {
            lock (childObjectListeners)
            {
                foreach (object sender in senders)
                {
                    List<object> listeners;
                    if (childObjectListeners.TryGetValue(sender, out listeners))
                    {
                        listeners.Remove(listener);
                        if (listeners.Count == 0)
                        {
                            childObjectListeners.Remove(sender);
                        }
                    }
                }
            }
        }

        private static void PublishToParents(object sender)
        {
            object[] parents;
            lock (childObjectListeners)
            {
                List<object> listeners;
                if (sender == null || IsDataEventPublishStopped || !childObjectListeners.TryGetValue(sender, out listeners))
                {
                    return;
                }

                parents = listeners.ToArray();
            }

            foreach (object parent in parents)
            {
                Changed(parent, sender);
            }
        }

        private static void Publish(EventHandler<PublishEventArgs> handler, object sender, object[] objects)
        {
            if (IsDataEventPublishStopped || handler == null)
            {
                return;
            }

            publishDepth++;
            try
            {
                handler(sender, new PublishEventArgs(objects));
            }
            finally
            {
                publishDepth--;
            }

            if (publishDepth == 0)
            {
                Delayed.RunPending();
            }
        }
    }
}
