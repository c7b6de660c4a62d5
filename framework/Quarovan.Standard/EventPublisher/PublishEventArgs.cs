using System;

namespace Quarovan.Standard.EventPublisher
{
    /// <summary>
    /// The objects that were published with an event, e.g. the name of the changed property.
    /// </summary>
    public class PublishEventArgs : EventArgs
    {
        public PublishEventArgs(object[] objects)
        {
            Objects = objects;
        }

        public object[] Objects { get; private set; }

        /// <summary>
        /// The name of the changed property, when the first published object is one.
        /// </summary>
        public string Property
        {
            get { return Objects != null && Objects.Length > 0 ? Objects[0] as string : null; }
        }
    }
}
