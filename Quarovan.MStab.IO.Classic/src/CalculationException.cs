using System;

namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// Exception in the calculation settings of a classic model file for M-Stab
    /// </summary>
    [Serializable]
    public class CalculationException : Exception
    {
    }
}
