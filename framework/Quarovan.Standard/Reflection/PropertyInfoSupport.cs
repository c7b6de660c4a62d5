using System;
using System.Collections.Generic;

namespace Quarovan.Standard.Reflection
{
    /// <summary>
    /// Hands out one <see cref="BindPropertyInfo"/> per property of a type.
    /// </summary>
    public static class PropertyInfoSupport
    {
        /// <summary>
        /// Entries are keyed by type and property name, since Tuple compares by value. They are
        /// never removed.
        /// </summary>
        private static readonly Dictionary<Tuple<Type, string>, BindPropertyInfo> infos = new Dictionary<Tuple<Type, string>, BindPropertyInfo>();

        public static BindPropertyInfo GetPropertyInfo(Type type, string property)
        {
            var key = Tuple.Create(type, property);
            // The lock makes concurrent callers receive the same instance for the same key.
            lock (infos)
            {
                BindPropertyInfo info;
                if (!infos.TryGetValue(key, out info))
                {
                    info = new BindPropertyInfo(type, property);
                    infos.Add(key, info);
                }
                return info;
            }
        }
    }
}
