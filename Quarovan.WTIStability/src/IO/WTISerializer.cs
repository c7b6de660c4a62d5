using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Validation;

namespace Quarovan.WTIStability.IO
{
    /// <summary>
    /// Writes the .wti XML of a stability model, of a calculation result and of validation messages.
    /// </summary>
    public static class WTISerializer
    {
        /// <summary>
        /// The model as the framework XML serializer writes it. Without results the model's
        /// minimum safety curve and sliding model are left out, e.g. for a file that is only
        /// calculated.
        /// </summary>
        public static string Serialize(StabilityModel model, bool includeResults)
        {
            SlidingCurve minimumSafetyCurve = model.MinimumSafetyCurve;
            SlidingModel slidingModel = model.SlidingModel;
            try
            {
                if (!includeResults)
                {
                    model.MinimumSafetyCurve = null;
                    model.SlidingModel = null;
                }
                return new XmlSerializer().SerializeToString(model);
            }
            finally
            {
                model.MinimumSafetyCurve = minimumSafetyCurve;
                model.SlidingModel = slidingModel;
            }
        }

        /// <summary>
        /// The factor of safety, whether it was calculated, the Z-value, the critical curve with its
        /// slices, the waternet, the location and the messages of the calculation.
        /// </summary>
        public static string SerializeResult(StabilityAssessmentCalculationResult result)
        {
            var root = new XElement(WTIDeserializer.ResultElement,
                                    new XElement("FactorOfSafety", XmlConvert.ToString(result.FactorOfSafety)),
                                    new XElement("Calculated", XmlConvert.ToString(result.Calculated)),
                                    new XElement("ZValue", XmlConvert.ToString(result.ZValue)),
                                    CreatePart("Curve", result.Curve),
                                    CreatePart("Waternet", result.Waternet),
                                    CreatePart("Location", result.Location),
                                    new XElement("Messages", result.Messages.Select(m => CreateMessage(m.MessageType.ToString(), m.Message))));
            return ToText(root);
        }

        /// <summary>
        /// One element per validation message, with its type (error or warning) and text.
        /// </summary>
        public static string SerializeValidation(IEnumerable<IValidationResult> validationResults)
        {
            var root = new XElement("Validation", validationResults.Select(r => CreateMessage(r.MessageType.ToString(), r.Text)));
            return ToText(root);
        }

        private static XElement CreatePart(string name, object value)
        {
            return value == null ? null : new XElement(name, XElement.Parse(new XmlSerializer().SerializeToString(value)));
        }

        private static XElement CreateMessage(string messageType, string text)
        {
            return new XElement(WTIDeserializer.MessageElement, new XAttribute(WTIDeserializer.MessageTypeAttribute, messageType), text);
        }

        private static string ToText(XElement root)
        {
            var document = new XDocument(new XDeclaration("1.0", "utf-8", null), root);
            return document.Declaration + Environment.NewLine + document;
        }
    }
}
