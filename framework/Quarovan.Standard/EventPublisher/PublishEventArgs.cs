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
    }
}
