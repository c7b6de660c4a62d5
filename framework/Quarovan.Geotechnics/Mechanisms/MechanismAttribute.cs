using System;

namespace Quarovan.Geotechnics.Mechanisms
{
    /// <summary>
    /// The mechanisms for which the property is shown; see <see cref="MechanismSupport.IsMechanismVisible(Type, string)"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MechanismAttribute : Attribute
    {
        public MechanismAttribute(params Mechanism[] mechanisms)
        {
            Mechanisms = mechanisms;
        }

        public Mechanism[] Mechanisms { get; private set; }
    }
}
