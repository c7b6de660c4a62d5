using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Logging;

namespace Quarovan.WTIStability.IO
{
    /// <summary>
    /// Reads the .wti XML that <see cref="WTISerializer"/> writes: a stability model or a
    /// calculation result.
    /// </summary>
    public static class WTIDeserializer
    {
        internal const string ResultElement = "StabilityAssessmentCalculationResult";
        internal const string MessageElement = "Message";
        internal const string MessageTypeAttribute = "MessageType";

        /// <summary>
        /// The static constructor runs before any member of this class is used, so the stability
        /// handler is registered before the first file is read.
        /// </summary>
        static WTIDeserializer()
        {
            XmlHandler.RegisterHandler(new StabilityXmlHandler());
        }

        /// <summary>
        /// The model in the XML, read without publishing data events, with the stability handler
        /// upgrading older files. Without results the minimum safety curve and sliding model stored
        /// in the file are dropped.
        /// </summary>
        public static StabilityModel Deserialize(string xml, bool includeResults)
        {
            StabilityModel model = null;
            // Setting properties while reading would otherwise raise data events for a model that
            // nobody is listening to yet.
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                model = new XmlDeserializer().XmlDeserializeFromString<StabilityModel>(xml);
            });
            // Only the model itself is kept; any minimum safety curve and sliding model stored in
            // the file are cleared.
            if (!includeResults)
            {
                model.MinimumSafetyCurve = null;
                model.SlidingModel = null;
            }
            return model;
        }

        public static StabilityAssessmentCalculationResult DeserializeResult(string xml)
        {
            XElement root = XDocument.Parse(xml).Root;
            // A file whose root is a different element, such as a model, is refused here with an
            // XmlException rather than read as a result.
            if (root == null || root.Name != ResultElement)
            {
                throw new XmlException("No stability calculation result in the XML.");
            }
            // FactorOfSafety, Calculated and ZValue must be present. XmlConvert reads them in XML
            // form, independent of the culture.
            var result = new StabilityAssessmentCalculationResult
            {
                FactorOfSafety = XmlConvert.ToDouble(root.Element("FactorOfSafety").Value),
                Calculated = XmlConvert.ToBoolean(root.Element("Calculated").Value),
                ZValue = XmlConvert.ToDouble(root.Element("ZValue").Value)
            };
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                result.Curve = (SlidingCurve)ReadPart(root, "Curve", typeof(SlidingCurve));
                result.Waternet = (Waternet)ReadPart(root, "Waternet", typeof(Waternet));
                result.Location = (Location)ReadPart(root, "Location", typeof(Location));
            });
            // Without a Messages element, no messages are added. MessageType must name a
            // LogMessageType member, or Enum.Parse throws.
            foreach (XElement message in root.Elements("Messages").Elements(MessageElement))
            {
                var messageType = (LogMessageType)Enum.Parse(typeof(LogMessageType), (string)message.Attribute(MessageTypeAttribute));
                result.Messages.Add(new LogMessage(messageType, null, message.Value));
            }
            return result;
        }

        private static object ReadPart(XElement root, string name, Type type)
        {
            // Only the first child of the named element is read. A missing or empty element gives
            // null.
            XElement part = root.Elements(name).Elements().FirstOrDefault();
            return part == null ? null : new XmlDeserializer().XmlDeserializeFromString(part.ToString(), type);
        }
    }
}
