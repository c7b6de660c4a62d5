using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Language;
using Quarovan.Standard.Units;

namespace Quarovan.Standard.Reflection
{
    /// <summary>
    /// What a view needs to know of one property of a type: its translated label, unit, format,
    /// domain and, per object, its value and whether it is visible and editable. An object that
    /// implements IDescriptive, IDomain or IVisibleEnabled overrides the attributes; the current
    /// context can hide a property or make it read-only.
    /// </summary>
    public class BindPropertyInfo
    {
        private readonly PropertyInfo property;
        private readonly PropertyInfo[] ownerPath;

        /// <summary>
        /// The property may be a dotted path through nested objects, e.g. "SoilProfile.Surfaces";
        /// the last step is the property, the steps before it lead to the object that holds it.
        /// </summary>
        public BindPropertyInfo(Type type, string propertyName)
        {
            Type = type;
            PropertyName = propertyName;
            string[] steps = propertyName.Split('.');
            ownerPath = new PropertyInfo[steps.Length - 1];
            Type owner = type;
            for (int i = 0; i < steps.Length; i++)
            {
                PropertyInfo step = owner.GetProperty(steps[i], BindingFlags.Public | BindingFlags.Instance);
                if (step == null)
                {
                    throw new ArgumentException(type.Name + " has no public property " + propertyName, "propertyName");
                }
                if (i < ownerPath.Length)
                {
                    ownerPath[i] = step;
                }
                property = step;
                owner = step.PropertyType;
            }
        }

        public Type Type { get; private set; }

        public string PropertyName { get; private set; }

        public Type PropertyType
        {
            get { return property.PropertyType; }
        }

        /// <summary>
        /// The translated label; the source may be null.
        /// </summary>
        public string GetLabel(object source)
        {
            var descriptive = source as IDescriptive;
            string key = descriptive != null ? descriptive.GetName(PropertyName) : null;
            if (key == null)
            {
                var label = GetAttribute<LabelAttribute>();
                var translation = GetAttribute<TranslationAttribute>();
                key = label != null ? label.Label : translation != null ? translation.Key : property.Name;
            }
            return LocalizationManager.GetTranslatedText(Type, key);
        }

        public UnitType GetUnit(object source)
        {
            var descriptive = source as IDescriptive;
            UnitType? unit = descriptive != null ? descriptive.GetUnit(PropertyName) : null;
            var attribute = GetAttribute<UnitAttribute>();
            return unit ?? (attribute != null ? attribute.UnitType : UnitType.None);
        }

        /// <summary>
        /// The symbol of the unit the value is shown in; empty when the property has none.
        /// </summary>
        public string GetUnitString()
        {
            return UnitsManager.GetUserUnitString(GetUnit(null));
        }

        /// <summary>
        /// The .NET format of the shown value, e.g. "F3"; null when none is given.
        /// </summary>
        public string GetFormat(object source)
        {
            var descriptive = source as IDescriptive;
            string format = descriptive != null ? descriptive.GetFormat(PropertyName) : null;
            var attribute = GetAttribute<FormatAttribute>();
            return format ?? (attribute != null ? attribute.Format : null);
        }

        /// <summary>
        /// The choices of the property: the object's domain, else the values of an enumeration;
        /// null when any value is allowed.
        /// </summary>
        public ICollection GetDomain(object source)
        {
            var domain = source as IDomain;
            ICollection values = domain != null ? domain.GetDomain(PropertyName) : null;
            Type type = Nullable.GetUnderlyingType(PropertyType) ?? PropertyType;
            return values ?? (type.IsEnum ? Enum.GetValues(type) : null);
        }

        public object GetValue(object source)
        {
            object owner = GetOwner(source);
            return owner == null ? null : property.GetValue(owner, null);
        }

        /// <summary>
        /// The value in the unit the user sees.
        /// </summary>
        public object GetUserValue(object source)
        {
            object value = GetValue(source);
            return value is double ? UnitsManager.GetUserValue(GetUnit(source), (double)value) : value;
        }

        /// <summary>
        /// Sets a value given by the user (possibly as text) after converting it to the property
        /// type and publishes the change, so the views and the model follow an edit in any panel or
        /// table; an unchanged value is not set again.
        /// </summary>
        public void SetUserValue(object source, object value)
        {
            object converted = ConvertTo(value, PropertyType);
            object owner = GetOwner(source);
            if (owner != null && !Equals(converted, GetValue(source)))
            {
                property.SetValue(owner, converted, null);
                DataEventPublisher.AfterChange(owner, property.Name);
            }
        }

        /// <summary>
        /// The object that holds the property: the source, or the end of the path through it; null
        /// when a step on the way is null.
        /// </summary>
        private object GetOwner(object source)
        {
            object owner = source;
            foreach (PropertyInfo step in ownerPath)
            {
                if (owner == null)
                {
                    return null;
                }
                owner = step.GetValue(owner, null);
            }
            return owner;
        }

        /// <summary>
        /// What a change of the property on the object affects: the object's own answer, else the
        /// Impact attribute of the property or of its class; a change without any affects the
        /// calculation.
        /// </summary>
        public Impact GetImpact(object source)
        {
            var descriptive = source as IDescriptive;
            Impact? impact = descriptive != null ? descriptive.GetImpact(PropertyName) : null;
            ImpactAttribute attribute = GetAttribute<ImpactAttribute>() ?? (ImpactAttribute)Attribute.GetCustomAttribute(Type, typeof(ImpactAttribute), true);
            return impact ?? (attribute != null ? attribute.Impact : Impact.Computation);
        }

        public bool IsVisible(object source)
        {
            var visibleEnabled = source as IVisibleEnabled;
            return (Context.CurrentContext == null || Context.CurrentContext.IsVisible(source, PropertyName) != false) &&
                   (visibleEnabled == null || visibleEnabled.IsVisible(PropertyName));
        }

        /// <summary>
        /// Whether the property can be edited on the object: it has a public setter and the object
        /// allows it.
        /// </summary>
        public bool IsEnabled(object source)
        {
            var visibleEnabled = source as IVisibleEnabled;
            return property.GetSetMethod() != null &&
                   (Context.CurrentContext == null || Context.CurrentContext.IsEnabled(source, PropertyName) != false) &&
                   (visibleEnabled == null || visibleEnabled.IsEnabled(PropertyName));
        }

        private T GetAttribute<T>() where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(property, typeof(T));
        }

        private static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || target.IsInstanceOfType(value))
            {
                return value;
            }
            var text = value as string;
            if (target.IsEnum)
            {
                return text != null ? Enum.Parse(target, text) : Enum.ToObject(target, value);
            }
            if (text != null)
            {
                return TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.CurrentCulture, text);
            }
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }
    }
}
