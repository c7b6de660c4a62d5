namespace Quarovan.Standard
{
    /// <summary>
    /// The context of the user interface: it can hide members or make them read-only beyond what
    /// the objects themselves say. The views ask the current context first.
    /// </summary>
    public class Context
    {
        /// <summary>
        /// The context of the open project; null when there is none.
        /// </summary>
        public static Context CurrentContext { get; set; }

        /// <summary>
        /// False hides the member of the source; null leaves it to the source.
        /// </summary>
        public virtual bool? IsVisible(object source, string member)
        {
            return null;
        }

        /// <summary>
        /// False makes the member of the source read-only; null leaves it to the source.
        /// </summary>
        public virtual bool? IsEnabled(object source, string member)
        {
            return null;
        }
    }
}
