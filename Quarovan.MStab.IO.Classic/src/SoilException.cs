using System;

namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// Exception in the soils of a model for M-Stab
    /// </summary>
    [Serializable]
    public class SoilException : Exception
    {
        public SoilException(string message) : base(message)
        {
        }
    }
}
