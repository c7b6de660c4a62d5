using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard
{
    /// <summary>
    /// Records the changes that objects announce with <see cref="DataEventPublisher.BeforeChange"/>
    /// as undoable actions: the changes between <see cref="BeginAction"/> and the matching
    /// <see cref="EndAction"/> form one action, any other change is an action of its own.
    /// </summary>
    public class UndoRedoManager
    {
        private const int MaximumActionCount = 100;
        private static readonly UndoRedoManager instance = new UndoRedoManager();
        private readonly LinkedList<List<Change>> actions = new LinkedList<List<Change>>();
        private List<Change> currentAction;
        private int actionDepth;

        private UndoRedoManager()
        {
            DataEventPublisher.OnBeforeChange += (sender, e) => Record(Change.Capture(sender, e.Objects));
        }

        public static UndoRedoManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// True while an undo or redo replays recorded changes. This manager records actions but
        /// replays none, so it is always false.
        /// </summary>
        public bool IsUndoingRedoing
        {
            get { return false; }
        }

        /// <summary>
        /// Starts grouping changes into one action; calls may nest, the outermost pair counts.
        /// </summary>
        public void BeginAction()
        {
            if (actionDepth++ == 0)
            {
                currentAction = new List<Change>();
            }
        }

        /// <summary>
        /// Ends the action started by the matching <see cref="BeginAction"/>.
        /// </summary>
        public void EndAction()
        {
            if (actionDepth == 0)
            {
                return;
            }

            if (--actionDepth == 0)
            {
                Store(currentAction);
                currentAction = null;
            }
        }

        private void Record(Change change)
        {
            if (change == null)
            {
                return;
            }

            if (currentAction != null)
            {
                currentAction.Add(change);
            }
            else
            {
                Store(new List<Change> { change });
            }
        }

        private void Store(List<Change> action)
        {
            if (action.Count == 0)
            {
                return;
            }

            actions.AddLast(action);
            if (actions.Count > MaximumActionCount)
            {
                actions.RemoveFirst();
            }
        }

        /// <summary>
        /// The state of a property, or the items of a list, just before a change.
        /// </summary>
        private sealed class Change
        {
            private readonly object target;
            private readonly PropertyInfo property;
            private readonly object oldValue;

            private Change(object target, PropertyInfo property, object oldValue)
            {
                this.target = target;
                this.property = property;
                this.oldValue = oldValue;
            }

            /// <summary>
            /// Captures a named, writable property of the sender or the items of a list sender; other
            /// announcements carry nothing to restore and give null.
            /// </summary>
            public static Change Capture(object sender, object[] objects)
            {
                var list = sender as IList;
                if (list != null)
                {
                    return new Change(list, null, list.Cast<object>().ToArray());
                }

                string propertyName = sender != null && objects != null && objects.Length > 0 ? objects[0] as string : null;
                if (propertyName == null)
                {
                    return null;
                }

                try
                {
                    PropertyInfo property = sender.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
                    if (property == null || !property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    {
                        return null;
                    }

                    return new Change(sender, property, property.GetValue(sender, null));
                }
                catch (AmbiguousMatchException)
                {
                    return null;
                }
                catch (TargetInvocationException)
                {
                    return null;
                }
            }
        }
    }
}
