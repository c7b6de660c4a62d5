using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The .NET format string with which a property value is shown, e.g. "F3".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FormatAttribute : Attribute
    {
        public FormatAttribute(string format)
        {
            Format = format;
        }

        public string Format { get; private set; }
    }
}
