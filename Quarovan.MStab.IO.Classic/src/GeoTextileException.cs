using System;
using System.Runtime.Serialization;

namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// Exception for geotextiles for M-Stab
    /// </summary>
    [Serializable]
    public class GeoTextileException : Exception
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public GeoTextileException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Exception message</param>
        public GeoTextileException(string message) :  base(message)
        {
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="inner">Another cause of the error which invoked this exception to be thrown.</param>
        public GeoTextileException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">Serialized informations about exception.</param>
        /// <param name="context">Streaming context for this exception.</param>
        protected GeoTextileException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        { }


        #endregion
    }
}
