using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The text shown for a property, or for a command method, instead of its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class LabelAttribute : Attribute
    {
        public LabelAttribute(string label)
        {
            Label = label;
        }

        public string Label { get; private set; }
    }
}
