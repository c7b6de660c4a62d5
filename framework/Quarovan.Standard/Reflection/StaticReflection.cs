using System;
using System.Linq.Expressions;

namespace Quarovan.Standard.Reflection
{
    /// <summary>
    /// Names members through expressions, so that renaming a member renames its uses.
    /// </summary>
    public static class StaticReflection
    {
        public static string GetMemberName<T>(Expression<Func<T, object>> member)
        {
            return PropertyName.Of(member);
        }

        public static string GetMemberName<T>(T instance, Expression<Func<T, object>> member)
        {
            return PropertyName.Of(member);
        }
    }
}
