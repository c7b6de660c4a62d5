namespace Quarovan.Standard.EventPublisher.Enum
{
    /// <summary>
    /// The relation in which a listener is registered for the events of senders.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// The senders are children of the listener: when a sender has changed, the listener is
        /// published as changed too, with the sender as object.
        /// </summary>
        ChildObject
    }
}
