using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The files written for which the property is left out.
    /// </summary>
    public enum Target
    {
        CommonComputation
    }

    /// <summary>
    /// Leaves the property out of the XML written for the given target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlOmitAttribute : Attribute
    {
        public XmlOmitAttribute(Target target)
        {
            Target = target;
        }

        public Target Target { get; private set; }
    }
}
