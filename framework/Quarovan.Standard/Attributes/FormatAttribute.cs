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

        /// <param name="format">The numeric format, e.g. "F3".</param>
        /// <param name="exponential">Values that the format would round to zero, such as small
        /// probabilities, are shown in exponential notation instead.</param>
        public FormatAttribute(string format, bool exponential)
            : this(format)
        {
            Exponential = exponential;
        }

        public string Format { get; private set; }

        public bool Exponential { get; private set; }
    }
}
