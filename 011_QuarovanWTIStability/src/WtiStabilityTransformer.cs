using System.Linq;
using System.Reflection;
using Quarovan.Probabilistic;
using Quarovan.Standard;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Gives each property the model's own value: the mean of the owner's stochast that stands for
    /// the property, or the default value when the owner has none.
    /// </summary>
    public class WtiStabilityTransformer : ITransformer
    {
        public double GetTransformedValue(object owner, string property, double defaultValue)
        {
            if (owner == null)
            {
                return defaultValue;
            }

            Stochast stochast = owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                     .Where(p => p.PropertyType == typeof(Stochast) && p.GetIndexParameters().Length == 0)
                                     .Select(p => (Stochast) p.GetValue(owner, null))
                                     .FirstOrDefault(s => s != null && (s.AssociatedPropertyName == property || s.Name == property));
            return stochast != null ? stochast.Mean : defaultValue;
        }

        public double SetTransformedValue(object owner, string property, double transformedValue)
        {
            return transformedValue;
        }
    }
}
