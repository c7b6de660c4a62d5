/*
 * Defines an exception type whose two constructors pass a message, and optionally the causing
 * exception, straight to the base Exception.
 */
using System;
namespace Quarovan.WTIStability.Calculation.Levenberg
{
    public class LevenbergMarquardtException : Exception
    {
        public LevenbergMarquardtException(string message) : base(message)
        {
        }
        
        public LevenbergMarquardtException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
