using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// Marks a property whose value the user may clear (set to "no value").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ClearableAttribute : Attribute
    {
    }
}
