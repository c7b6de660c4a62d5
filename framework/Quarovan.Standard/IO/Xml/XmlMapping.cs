using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Quarovan.Standard.Attributes;

namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// The rules that <see cref="XmlSerializer"/> and <see cref="XmlDeserializer"/> share: which
    /// properties are stored, under which element names, and how simple values are written.
    /// </summary>
    internal static class XmlMapping
    {
        internal const string IdAttribute = "id";
        internal const string RefAttribute = "ref";
        internal const string TypeAttribute = "type";
        internal const string NullAttribute = "null";
        internal const string VersionAttribute = "Version";

        private static readonly Dictionary<Type, PropertyInfo[]> storedProperties = new Dictionary<Type, PropertyInfo[]>();
        private static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        /// <summary>
        /// The public instance properties that are stored, base class properties first, each class
        /// in declaration order. A property is stored unless it is marked XmlIgnore, is declared by
        /// a System class, has a delegate, a System class or an unordered collection as type, or is
        /// a read-only simple value (a computed one). Read-only objects and lists are stored and
        /// read back into the object the property holds.
        /// </summary>
        internal static PropertyInfo[] GetStoredProperties(Type type)
        {
            lock (storedProperties)
            {
                PropertyInfo[] properties;
                if (!storedProperties.TryGetValue(type, out properties))
                {
                    properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                     .Where(IsStored)
                                     .GroupBy(p => p.Name)
                                     .Select(g => g.OrderByDescending(p => GetDepth(p.DeclaringType)).First())
                                     .OrderBy(p => GetDepth(p.DeclaringType))
                                     .ThenBy(p => p.MetadataToken)
                                     .ToArray();
                    storedProperties[type] = properties;
                }
                return properties;
            }
        }

        /// <summary>
        /// The element name of the property: the name its XmlElement attribute gives, else its own.
        /// </summary>
        internal static string GetElementName(PropertyInfo property)
        {
            var attribute = (XmlElementAttribute)Attribute.GetCustomAttribute(property, typeof(XmlElementAttribute), true);
            return attribute != null && !string.IsNullOrEmpty(attribute.ElementName) ? attribute.ElementName : property.Name;
        }

        /// <summary>
        /// The names older files stored the property under (its XmlOldName attributes).
        /// </summary>
        internal static IEnumerable<string> GetOldNames(PropertyInfo property)
        {
            return Attribute.GetCustomAttributes(property, typeof(XmlOldNameAttribute), true)
                            .Cast<XmlOldNameAttribute>()
                            .Select(a => a.OldName);
        }

        /// <summary>
        /// The element name of a list item or of a root object: its type name.
        /// </summary>
        internal static string GetElementName(Type type)
        {
            return XmlConvert.EncodeLocalName(type.Name);
        }

        /// <summary>
        /// Values written as text: numbers, booleans, enums, strings and dates.
        /// </summary>
        internal static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        /// <summary>
        /// Lists are stored item by item; arrays are not lists here.
        /// </summary>
        internal static bool IsList(Type type)
        {
            return typeof(IList).IsAssignableFrom(type) && !type.IsArray;
        }

        /// <summary>
        /// The item type of a list: the T of its ICollection&lt;T&gt;, else object.
        /// </summary>
        internal static Type GetItemType(Type listType)
        {
            Type collection = listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(ICollection<>)
                                  ? listType
                                  : listType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>));
            return collection != null ? collection.GetGenericArguments()[0] : typeof(object);
        }

        internal static string ToText(object value)
        {
            if (value is double)
            {
                return XmlConvert.ToString((double)value);
            }
            if (value is float)
            {
                return XmlConvert.ToString((float)value);
            }
            if (value is bool)
            {
                return XmlConvert.ToString((bool)value);
            }
            if (value is DateTime)
            {
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static object FromText(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(double))
            {
                return XmlConvert.ToDouble(text);
            }
            if (type == typeof(float))
            {
                return XmlConvert.ToSingle(text);
            }
            if (type == typeof(bool))
            {
                return XmlConvert.ToBoolean(text);
            }
            if (type == typeof(DateTime))
            {
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The type with the full name among the loaded assemblies; null when none has it.
        /// </summary>
        internal static Type FindType(string fullName)
        {
            lock (typesByName)
            {
                Type type;
                if (!typesByName.TryGetValue(fullName, out type))
                {
                    type = Type.GetType(fullName) ??
                           AppDomain.CurrentDomain.GetAssemblies()
                                    .Select(a => a.GetType(fullName))
                                    .FirstOrDefault(t => t != null);
                    if (type != null)
                    {
                        typesByName[fullName] = type;
                    }
                }
                return type;
            }
        }

        private static bool IsStored(PropertyInfo property)
        {
            Type type = property.PropertyType;
            if (property.GetIndexParameters().Length > 0 || property.GetGetMethod() == null ||
                Attribute.IsDefined(property, typeof(XmlIgnoreAttribute), true) || IsSystemClass(property.DeclaringType) ||
                typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (IsSimple(type))
            {
                return property.GetSetMethod() != null;
            }
            if (typeof(IEnumerable).IsAssignableFrom(type))
            {
                return IsList(type) || type.IsInterface && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>);
            }
            return !IsSystemClass(type) || type == typeof(object);
        }

        private static bool IsSystemClass(Type type)
        {
            return type.Namespace != null && (type.Namespace == "System" || type.Namespace.StartsWith("System.", StringComparison.Ordinal));
        }

        private static int GetDepth(Type type)
        {
            int depth = 0;
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                depth++;
            }
            return depth;
        }
    }
}
