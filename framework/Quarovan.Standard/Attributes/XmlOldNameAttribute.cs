using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// A name under which the marked property or class was stored in older XML files.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public class XmlOldNameAttribute : Attribute
    {
        public XmlOldNameAttribute(string oldName)
        {
            OldName = oldName;
        }

        public string OldName { get; private set; }
    }
}
