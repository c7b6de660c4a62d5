using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Quarovan.Standard.Ranges;
using Quarovan.Standard.Units;
using Quarovan.Standard.Validation;

namespace Quarovan.Standard
{
    /// <summary>
    /// Validates objects: checks their properties against [Minimum] and [Maximum], runs their
    /// [Validate] methods and validates the objects held by their [Validate] properties.
    /// </summary>
    public static class Validator
    {
        private const string LessThanMinimumId = "LessThanMin";
        private const string GreaterThanMaximumId = "GreaterThanMax";

        /// <summary>
        /// Validates the target, or each item when the target is a collection. Properties marked
        /// [ValidationIgnore] are not range checked; every object is validated once.
        /// </summary>
        public static IValidationResult[] Validate(object target)
        {
            var results = new List<IValidationResult>();
            // Identity comparison validates every distinct object, even ones whose Equals says
            // they are equal. It also stops reference cycles.
            Validate(target, results, new HashSet<object>(ReferenceComparer.Instance));
            return results.ToArray();
        }

        /// <summary>
        /// Checks one property of the target against its [Minimum] and [Maximum]; scope tells where
        /// the property is shown, e.g. "Calculation options".
        /// </summary>
        public static IValidationResult[] ValidateProperty(object target, string property, string scope)
        {
            var results = new List<IValidationResult>();
            // Only public instance properties are found. An unknown name gives an empty result.
            PropertyInfo propertyInfo = target.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance);
            if (propertyInfo != null)
            {
                CheckRange(target, propertyInfo, scope, results);
            }

            return results.ToArray();
        }

        private static void Validate(object target, List<IValidationResult> results, HashSet<object> validated)
        {
            // Strings are enumerable but are not split into characters. A repeated object is
            // skipped, so each object is validated once.
            if (target == null || target is string || target.GetType().IsPrimitive || !validated.Add(target))
            {
                return;
            }

            // For a collection only the items are validated, not the collection's own properties
            // or methods.
            var collection = target as IEnumerable;
            if (collection != null)
            {
                foreach (object item in collection)
                {
                    Validate(item, results, validated);
                }

                return;
            }

            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // An indexer would need arguments for GetValue.
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                // [ValidationIgnore] skips only the range check; a [Validate] property is still
                // followed.
                if (!Attribute.IsDefined(property, typeof(ValidationIgnoreAttribute), true))
                {
                    CheckRange(target, property, null, results);
                }

                if (Attribute.IsDefined(property, typeof(ValidateAttribute), true) && !property.PropertyType.IsValueType)
                {
                    Validate(property.GetValue(target, null), results, validated);
                }
            }

            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only parameterless methods returning validation results qualify.
                if (Attribute.IsDefined(method, typeof(ValidateAttribute), true) && method.GetParameters().Length == 0 &&
                    typeof(IEnumerable<IValidationResult>).IsAssignableFrom(method.ReturnType))
                {
                    try
                    {
                        // An iterator method runs its body inside AddRange. Its exceptions are not
                        // wrapped, so this catch does not turn them into results.
                        var methodResults = (IEnumerable<IValidationResult>) method.Invoke(target, null);
                        if (methodResults != null)
                        {
                            results.AddRange(methodResults);
                        }
                    }
                    catch (TargetInvocationException exception)
                    {
                        // A check that cannot run on incomplete data is reported, not thrown.
                        string text = string.Format("{0} could not be checked: {1}", method.Name, exception.InnerException.Message);
                        results.Add(new ValidationResult(ValidationResultType.Error, text, target));
                    }
                }
            }
        }

        private static void CheckRange(object target, PropertyInfo property, string scope, List<IValidationResult> results)
        {
            var minimum = (MinimumAttribute) Attribute.GetCustomAttribute(property, typeof(MinimumAttribute), true);
            var maximum = (MaximumAttribute) Attribute.GetCustomAttribute(property, typeof(MaximumAttribute), true);
            // Without either attribute the getter is never called.
            if (minimum == null && maximum == null)
            {
                return;
            }

            object rawValue = property.GetValue(target, null);
            if (!(rawValue is IConvertible) || rawValue is string || rawValue is bool)
            {
                return;
            }

            // NaN means "no value" and is not out of range.
            double value = Convert.ToDouble(rawValue, CultureInfo.InvariantCulture);
            if (minimum != null && RangeCheck.IsBelow(value, minimum.MinValue, minimum.MinInclusive, minimum.Tolerance))
            {
                // The minimum and maximum are checked separately, so one value can yield one
                // result from each.
                string condition = minimum.MinInclusive ? "at least" : "greater than";
                results.Add(CreateRangeResult(target, property, scope, value, condition, minimum.MinValue, LessThanMinimumId));
            }

            if (maximum != null && RangeCheck.IsAbove(value, maximum.MaxValue, maximum.MaxInclusive, maximum.Tolerance))
            {
                string condition = maximum.MaxInclusive ? "at most" : "less than";
                results.Add(CreateRangeResult(target, property, scope, value, condition, maximum.MaxValue, GreaterThanMaximumId));
            }
        }

        private static ValidationResult CreateRangeResult(object target, PropertyInfo property, string scope, double value, string condition, double limit, string id)
        {
            var named = target as IName;
            // The object's own name is preferred; an unnamed object is shown by its type name.
            string owner = named != null && !string.IsNullOrEmpty(named.Name) ? named.Name : target.GetType().Name;
            // This reads, for example, "Layer Thickness = -1 must be at least 0". The value is
            // formatted in the current culture.
            string text = string.Format("{0} {1} = {2} must be {3} {4}", owner, property.Name, value, condition, limit);
            // Only ValidateProperty passes a scope; whole-object validation passes null.
            var result = scope == null
                             ? new ValidationResult(ValidationResultType.Error, text, target)
                             : new ValidationResult(ValidationResultType.Error, text, scope, target);
            // The id tells a minimum failure from a maximum failure on the same property.
            result.AddPropertyAndID(property.Name, id);
            return result;
        }
    }
}
