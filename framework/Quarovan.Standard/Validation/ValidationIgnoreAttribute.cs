using System;

namespace Quarovan.Standard.Validation
{
    /// <summary>
    /// Excludes a property from the range checks of <see cref="Validator.Validate"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidationIgnoreAttribute : Attribute
    {
    }
}
