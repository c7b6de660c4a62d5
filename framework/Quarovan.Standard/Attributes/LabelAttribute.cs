using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The text shown for a property instead of its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LabelAttribute : Attribute
    {
        public LabelAttribute(string label)
        {
            Label = label;
        }

        public string Label { get; private set; }
    }
}
