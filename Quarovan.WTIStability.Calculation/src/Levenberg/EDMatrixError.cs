/*
 * Defines an exception type that carries an error message and, when one is given, the inner
 * exception that caused it.
 */
using System;

namespace Quarovan.WTIStability.Calculation.Levenberg
{
    public class EDMatrixError : Exception
    {
        public EDMatrixError(String message) : base(message) {}
        
        public EDMatrixError(String message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
