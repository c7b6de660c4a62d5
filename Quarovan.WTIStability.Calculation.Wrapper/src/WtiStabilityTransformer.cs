using System.Linq;
using System.Reflection;
using Quarovan.Probabilistic;
using Quarovan.Standard;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Gives each property the model's own value. A property reads itself with its own value as the
    /// default, so that is returned as it is; without one (NaN) the value is the mean of the owner's
    /// stochast that stands for the property.
    /// </summary>
    public class WtiStabilityTransformer : ITransformer
    {
        public double GetTransformedValue(object owner, string property, double defaultValue)
        {
            if (!double.IsNaN(defaultValue) || owner == null)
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
