using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// Writes an object graph as XML: one element per stored property, list items as elements
    /// named after their type. Each object gets an id and is written once; where it is met again
    /// the element refers to that id, so <see cref="XmlDeserializer"/> gives shared objects back
    /// shared. Null properties are left out.
    /// </summary>
    public class XmlSerializer
    {
        private readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceComparer.Instance);

        public void Serialize(object root, string fileName)
        {
            Serialize(root, fileName, null);
        }

        /// <summary>
        /// Writes root to the file; a style sheet given is referred to, so a browser shows the file
        /// formatted by it.
        /// </summary>
        public void Serialize(object root, string fileName, string styleSheetFileName)
        {
            XDocument document = CreateDocument(root);
            if (!string.IsNullOrEmpty(styleSheetFileName))
            {
                document.AddFirst(new XProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"" + styleSheetFileName + "\""));
            }
            document.Save(fileName);
        }

        public string SerializeToString(object root)
        {
            XDocument document = CreateDocument(root);
            return document.Declaration + Environment.NewLine + document;
        }

        /// <summary>
        /// The root element is named after the type of root and holds its full type name and the
        /// version of its assembly, which readers hand to the registered handlers.
        /// </summary>
        private XDocument CreateDocument(object root)
        {
            ids.Clear();
            XElement element = CreateElement(XmlMapping.GetElementName(root.GetType()), root, null);
            element.Add(new XAttribute(XmlMapping.VersionAttribute, root.GetType().Assembly.GetName().Version));
            return new XDocument(new XDeclaration("1.0", "utf-8", null), element);
        }

        private XElement CreateElement(string name, object value, Type declaredType)
        {
            var element = new XElement(name);
            if (value == null)
            {
                element.Add(new XAttribute(XmlMapping.NullAttribute, true));
                return element;
            }

            Type type = value.GetType();
            int id;
            if (ids.TryGetValue(value, out id))
            {
                element.Add(new XAttribute(XmlMapping.RefAttribute, id));
                return element;
            }
            if (declaredType == null || type != (Nullable.GetUnderlyingType(declaredType) ?? declaredType))
            {
                element.Add(new XAttribute(XmlMapping.TypeAttribute, type.FullName));
            }
            if (XmlMapping.IsSimple(type))
            {
                element.Add(XmlMapping.ToText(value));
                return element;
            }

            id = ids.Count + 1;
            ids.Add(value, id);
            element.Add(new XAttribute(XmlMapping.IdAttribute, id));
            foreach (PropertyInfo property in XmlMapping.GetStoredProperties(type))
            {
                object propertyValue = property.GetValue(value, null);
                if (propertyValue != null)
                {
                    element.Add(CreateElement(XmlMapping.GetElementName(property), propertyValue, property.PropertyType));
                }
            }
            if (XmlMapping.IsList(type))
            {
                Type itemType = XmlMapping.GetItemType(type);
                foreach (object item in (IList)value)
                {
                    element.Add(CreateElement(XmlMapping.GetElementName(item != null ? item.GetType() : itemType), item, itemType));
                }
            }
            return element;
        }
    }
}
