namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// Creates the objects that the XML reader fills, by the full type name stored in the file.
    /// </summary>
    public interface IClassFactory
    {
        /// <summary>
        /// A new instance of the named type; null when the factory does not know the name.
        /// </summary>
        object Create(string aTypeFullName);
    }
}
