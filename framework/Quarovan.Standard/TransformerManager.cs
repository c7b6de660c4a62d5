using System;
using System.Linq.Expressions;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard
{
    /// <summary>
    /// Holds the active <see cref="ITransformer"/> through which transformable properties read and
    /// write their values; without one, values pass unchanged.
    /// </summary>
    public static class TransformerManager
    {
        public static ITransformer Transformer { get; set; }

        /// <summary>
        /// Whether the transformer is applied; switched off, e.g. while saving, values are read and
        /// written as they are stored.
        /// </summary>
        public static bool UseTransformer { get; set; } = true;

        /// <summary>
        /// The value of the selected property as the active transformer gives it, or defaultValue
        /// (normally the stored value) when no transformer is active.
        /// </summary>
        public static double GetTransformedValue<T>(T owner, Expression<Func<T, double>> property, double defaultValue)
        {
            ITransformer transformer = Transformer;
            return transformer == null || !UseTransformer ? defaultValue : transformer.GetTransformedValue(owner, PropertyName.Of(property), defaultValue);
        }

        /// <summary>
        /// Lets the active transformer take the new value of the selected property and returns the
        /// value the owner should store.
        /// </summary>
        public static double SetTransformedValue<T>(T owner, Expression<Func<T, double>> property, double value)
        {
            ITransformer transformer = Transformer;
            return transformer == null || !UseTransformer ? value : transformer.SetTransformedValue(owner, PropertyName.Of(property), value);
        }
    }
}
