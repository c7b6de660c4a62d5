using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// Marks a property that keeps its value when the object's data is cleared.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotClearAttribute : Attribute
    {
    }
}
