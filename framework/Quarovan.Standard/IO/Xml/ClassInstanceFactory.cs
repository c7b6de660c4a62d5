using System.Collections.Generic;

namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// The class factories that every read consults, in the order registered, when the factory
    /// given to the read creates no object for a type name.
    /// </summary>
    public static class ClassInstanceFactory
    {
        private static readonly List<IClassFactory> factories = new List<IClassFactory>();

        /// <summary>
        /// Adds the factory; a second factory of the same type is not added.
        /// </summary>
        public static void Register(IClassFactory factory)
        {
            lock (factories)
            {
                if (!factories.Exists(f => f.GetType() == factory.GetType()))
                {
                    factories.Add(factory);
                }
            }
        }

        /// <summary>
        /// The object the first registered factory creates for the type name; null when none does.
        /// </summary>
        internal static object Create(string typeFullName)
        {
            lock (factories)
            {
                foreach (IClassFactory factory in factories)
                {
                    object created = factory.Create(typeFullName);
                    if (created != null)
                    {
                        return created;
                    }
                }
            }
            return null;
        }
    }
}
