using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The property holds a list whose items are shown as properties of their own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DynamicPropertiesAttribute : Attribute
    {
    }
}
