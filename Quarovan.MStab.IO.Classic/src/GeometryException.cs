using System;

namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// Exception in the geometry of a model for M-Stab
    /// </summary>
    [Serializable]
    public class GeometryException : Exception
    {
        public GeometryException(string message) : base(message)
        {
        }
    }
}
