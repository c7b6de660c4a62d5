using System;

namespace Quarovan.Standard.Validation
{
    /// <summary>
    /// Marks a validation method (no parameters, returns validation results) or a property whose
    /// value <see cref="Validator"/> validates as a child object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class ValidateAttribute : Attribute
    {
    }
}
