using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The impact that a change of the marked property, or of any property of the marked class, has.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class ImpactAttribute : Attribute
    {
        public ImpactAttribute(Impact impact)
        {
            Impact = impact;
        }

        public Impact Impact { get; private set; }
    }
}
