using System;
using Quarovan.Standard.Validation;

namespace Quarovan.Standard.Reflection
{
    /// <summary>
    /// Records invalid properties of a validation result by selecting them with a lambda instead of
    /// naming them in a string.
    /// </summary>
    public static class ValidationResultExtensions
    {
        /// <summary>
        /// Records the property path that the selector reads from the subject (for example
        /// "SoilProfile.PreconsolidationStresses"), with the id of its problem.
        /// </summary>
        public static void AddPropertyAndID(this ValidationResult result, Func<dynamic, object> propertySelector, string id)
        {
            var path = propertySelector(new PropertyPathRecorder("")) as PropertyPathRecorder;
            if (path == null)
            {
                throw new ArgumentException("The selector must only read properties.", "propertySelector");
            }

            result.AddPropertyAndID(path.Path, id);
        }
    }
}
