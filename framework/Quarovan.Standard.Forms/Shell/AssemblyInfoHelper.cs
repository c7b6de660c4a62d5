using System;
using System.Linq;
using System.Reflection;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Reads the assembly attributes of the assembly that holds a type; Phone and Email are the
    /// AssemblyMetadata entries of those names. A missing attribute reads as an empty text.
    /// </summary>
    public class AssemblyInfoHelper
    {
        private readonly Assembly assembly;

        public AssemblyInfoHelper(Type type)
        {
            assembly = type.Assembly;
        }

        public string Company
        {
            get { return Get<AssemblyCompanyAttribute>(a => a.Company); }
        }

        public string Copyright
        {
            get { return Get<AssemblyCopyrightAttribute>(a => a.Copyright); }
        }

        public string Product
        {
            get { return Get<AssemblyProductAttribute>(a => a.Product); }
        }

        public string Title
        {
            get { return Get<AssemblyTitleAttribute>(a => a.Title); }
        }

        public string Phone
        {
            get { return GetMetadata("Phone"); }
        }

        public string Email
        {
            get { return GetMetadata("Email"); }
        }

        public string AssemblyVersion
        {
            // Holds the version of the assembly's name, not the file or informational version.
            get { return assembly.GetName().Version.ToString(); }
        }

        private string Get<T>(Func<T, string> value) where T : Attribute
        {
            var attribute = (T)Attribute.GetCustomAttribute(assembly, typeof(T));
            // A missing attribute and an attribute with a null value both read as empty.
            return attribute == null ? string.Empty : value(attribute) ?? string.Empty;
        }

        private string GetMetadata(string key)
        {
            // The key must match exactly, including case. When there are several entries with the
            // key, the first one is used.
            AssemblyMetadataAttribute metadata = assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false)
                                                         .Cast<AssemblyMetadataAttribute>()
                                                         .FirstOrDefault(a => a.Key == key);
            return metadata == null ? string.Empty : metadata.Value ?? string.Empty;
        }
    }
}
