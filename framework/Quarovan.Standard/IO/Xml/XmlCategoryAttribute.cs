using System;

namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// The part of a project file that a property belongs to, e.g. "Identification", "Input" or
    /// "Output".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlCategoryAttribute : Attribute
    {
        public XmlCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }
}
