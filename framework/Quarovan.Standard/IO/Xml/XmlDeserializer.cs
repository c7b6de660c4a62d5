using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// Reads the XML that <see cref="XmlSerializer"/> writes back into objects. An object or list
    /// that a property already holds, of the stored type, is filled in place (so read-only
    /// properties are read too); otherwise a new object is made, by the class factory when it
    /// knows the type name. Elements that refer to an id get the object read under that id.
    /// Stored properties that a registered <see cref="IXmlHandler"/> claims go to that handler;
    /// elements of no known property are skipped.
    /// </summary>
    public class XmlDeserializer
    {
        private readonly Dictionary<int, object> objectsById = new Dictionary<int, object>();
        private readonly List<object> objectsRead = new List<object>();
        private readonly HashSet<object> filled = new HashSet<object>(ReferenceComparer.Instance);
        private IClassFactory classFactory;

        public object XmlDeserialize(string fileName, Type type, IClassFactory aClassFactory)
        {
            return Deserialize(XDocument.Load(fileName), type, aClassFactory);
        }

        public object XmlDeserializeFromString(string xml, Type type)
        {
            return XmlDeserializeFromString(xml, type, null);
        }

        public object XmlDeserializeFromString(string xml, Type type, IClassFactory aClassFactory)
        {
            return Deserialize(XDocument.Parse(xml), type, aClassFactory);
        }

        public T XmlDeserializeFromString<T>(string xml)
        {
            return (T)XmlDeserializeFromString(xml, typeof(T));
        }

        /// <summary>
        /// The root must be named after the type asked for or store a type of it. The handlers get
        /// the version stored in the file before reading and all objects read after it, to upgrade
        /// them.
        /// </summary>
        private object Deserialize(XDocument document, Type type, IClassFactory aClassFactory)
        {
            objectsById.Clear();
            objectsRead.Clear();
            filled.Clear();
            classFactory = aClassFactory;

            XElement root = document.Root;
            if (root.Attribute(XmlMapping.TypeAttribute) == null && root.Name.LocalName != XmlMapping.GetElementName(type))
            {
                throw new XmlException(string.Format("The XML holds a {0}, not a {1}.", root.Name.LocalName, type.Name));
            }
            var version = (string)root.Attribute(XmlMapping.VersionAttribute);
            if (version != null)
            {
                foreach (IXmlHandler handler in XmlHandler.Handlers)
                {
                    handler.SetVersion(version);
                }
            }
            object result = ReadValue(root, type, null);
            if (!type.IsInstanceOfType(result))
            {
                throw new XmlException(string.Format("The XML holds a {0}, not a {1}.", result == null ? "null" : result.GetType().Name, type.Name));
            }
            foreach (IXmlHandler handler in XmlHandler.Handlers)
            {
                handler.Upgrade(objectsRead.ToArray());
            }
            return result;
        }

        private object ReadValue(XElement element, Type declaredType, object current)
        {
            if ((bool?)element.Attribute(XmlMapping.NullAttribute) == true)
            {
                return null;
            }
            var reference = (int?)element.Attribute(XmlMapping.RefAttribute);
            if (reference != null)
            {
                object known;
                if (!objectsById.TryGetValue(reference.Value, out known))
                {
                    throw new XmlException("Reference to an unknown object: " + reference.Value);
                }
                return known;
            }

            // A stored type that cannot be found (such as a list type written by another version)
            // still reads into the object the property holds.
            var typeName = (string)element.Attribute(XmlMapping.TypeAttribute);
            Type type = typeName == null ? declaredType
                        : current != null && current.GetType().FullName == typeName ? current.GetType()
                        : XmlMapping.FindType(typeName) ?? (current != null ? current.GetType() : null);
            if (type != null && XmlMapping.IsSimple(type))
            {
                return XmlMapping.FromText(element.Value, type);
            }

            object target = current != null && current.GetType() == type && !filled.Contains(current)
                                ? current
                                : Create(typeName ?? type.FullName, type);
            filled.Add(target);
            objectsRead.Add(target);
            var id = (int?)element.Attribute(XmlMapping.IdAttribute);
            if (id != null)
            {
                objectsById[id.Value] = target;
            }
            ReadContent(target, element);
            return target;
        }

        private object Create(string typeName, Type type)
        {
            object created = (classFactory != null ? classFactory.Create(typeName) : null) ?? ClassInstanceFactory.Create(typeName);
            if (created != null)
            {
                return created;
            }
            if (type == null || type.IsAbstract)
            {
                throw new XmlException("Cannot create an object of type " + typeName);
            }
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                throw new XmlException("Type " + typeName + " has no parameterless constructor to read it with.");
            }
        }

        /// <summary>
        /// Children named after a stored property (or one of its old names) are property values;
        /// in a list the other children are its items, which replace those it had.
        /// </summary>
        private void ReadContent(object target, XElement element)
        {
            Type type = target.GetType();
            var properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo property in XmlMapping.GetStoredProperties(type))
            {
                foreach (string oldName in XmlMapping.GetOldNames(property))
                {
                    properties[oldName] = property;
                }
                properties[XmlMapping.GetElementName(property)] = property;
            }
            IList list = XmlMapping.IsList(type) ? (IList)target : null;
            if (list != null)
            {
                list.Clear();
            }

            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                PropertyInfo property;
                properties.TryGetValue(name, out property);
                IXmlHandler handler = XmlHandler.Handlers.FirstOrDefault(h => h.CanHandle(type, name));
                if (handler != null)
                {
                    Type valueType = property != null ? property.PropertyType : handler.GetFormerPropertyType(type, name);
                    object value = ReadValue(child, valueType ?? typeof(string), null);
                    handler.Handle(target, name, value, objectsRead.ToArray());
                }
                else if (property != null)
                {
                    ReadProperty(target, property, child);
                }
                else if (list != null)
                {
                    list.Add(ReadValue(child, XmlMapping.GetItemType(type), null));
                }
            }
        }

        /// <summary>
        /// A read object that a handler takes over as a whole goes to that handler instead of the
        /// property.
        /// </summary>
        private void ReadProperty(object target, PropertyInfo property, XElement element)
        {
            object current = XmlMapping.IsSimple(property.PropertyType) ? null : property.GetValue(target, null);
            object value = ReadValue(element, property.PropertyType, current);
            IXmlHandler objectHandler = value == null ? null : XmlHandler.Handlers.FirstOrDefault(h => h.CanHandle(value.GetType()));
            if (objectHandler != null)
            {
                objectHandler.HandleObject(target, value);
            }
            else if (property.GetSetMethod() != null && !ReferenceEquals(value, current))
            {
                property.SetValue(target, value, null);
            }
        }
    }
}
