using System;

namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// Exception in the waternet of a model for M-Stab
    /// </summary>
    [Serializable]
    public class WaternetException : Exception
    {
        public WaternetException(string message) : base(message)
        {
        }
    }
}
