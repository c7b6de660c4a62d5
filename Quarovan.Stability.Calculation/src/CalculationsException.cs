using System;

namespace Quarovan.Stability.Calculation
{
    /// <summary>
    /// Passed on by LoadStabilityObjects, so the run fails with its message.
    /// </summary>
    [Serializable]
    public class CalculationsException : Exception
    {
        public CalculationsException() { }
        public CalculationsException(string message) : base(message) { }
        public CalculationsException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Needed so the [Serializable] exception can be rebuilt after serialization.
        /// </summary>
        protected CalculationsException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
