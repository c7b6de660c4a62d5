/*
 * Lets the XML reader accept four properties that are stored elsewhere or in another form.
 * CanHandle(Type, string) and GetFormerPropertyType name them and their old types:
 * SlipPlaneMinDepth and SlipPlaneMinLength as doubles on StabilityModel, and IsXEntryMinUsed and
 * IsXEntryMaxUsed as bools on SlipPlaneConstraints. Handle writes each value read: the two doubles
 * go to the model's SlipPlaneConstraints, and each flag becomes the NaN-or-number state of
 * XEntryMin or XEntryMax. Whole-object handling, SetVersion and Upgrade have empty bodies.
 */
using System;
using Quarovan.Standard.IO.Xml;

namespace Quarovan.WTIStability
{
    public class StabilityXmlHandler : IXmlHandler
    {
        /// <summary>
        /// The type and property lists here must match GetFormerPropertyType and Handle; a name
        /// added to only one of them is either never claimed or never applied.
        /// </summary>
        public bool CanHandle(Type type, string property)
        {
            if (type == typeof (StabilityModel))
            {
                switch (property)
                {
                    case "SlipPlaneMinDepth":
                    case "SlipPlaneMinLength":
                        return true;
                }
                return false;
            }
            if (type == typeof(SlipPlaneConstraints))
            {
                switch (property)
                {
                    case "IsXEntryMinUsed":
                    case "IsXEntryMaxUsed":
                        return true;
                }
                return false;
            }
            return false;
        }

        public bool CanHandle(Type type)
        {
            // Returns false for every type, so this handler claims only individual properties.
            return false;
        }

        public Type GetFormerPropertyType(Type type, string property)
        {
            if (type == typeof(StabilityModel))
            {
                switch (property)
                {
                    case "SlipPlaneMinDepth":
                    case "SlipPlaneMinLength":
                        return typeof(double);
                }
                // Null for an unlisted property, matching the false returned by CanHandle for it.
                return null; 
            }
            if (type == typeof(SlipPlaneConstraints))
            {
                switch (property)
                {
                    case "IsXEntryMinUsed":
                    case "IsXEntryMaxUsed":
                        return typeof(bool);
                }
                return null;
            }
            return null;
        }

        public void Handle(object target, string property, object value, object[] objects)
        {
            // At most one of these casts succeeds. A target of any other type, or an unlisted
            // property, falls through and nothing changes.
            var stabilityModel = target as StabilityModel;
            var slipPlaneConstraints = target as SlipPlaneConstraints;
            if (stabilityModel != null)
            {
                switch (property)
                {
                    case "SlipPlaneMinDepth":
                        // The unboxing cast throws InvalidCastException unless value is a boxed
                        // double.
                        stabilityModel.SlipPlaneConstraints.SlipPlaneMinDepth = (double)value;
                        return;
                    case "SlipPlaneMinLength":
                        stabilityModel.SlipPlaneConstraints.SlipPlaneMinLength = (double)value;
                        return;
                }
            } else if (slipPlaneConstraints != null)
            {
                switch (property)
                {
                    case "IsXEntryMinUsed":
                        {
                            var isMinUsed = (bool) value;
                            // True with a NaN bound sets it to 0, so the bound becomes active.
                            // True with an existing value such as 12.5 keeps 12.5. False sets NaN,
                            // marking the bound unused.
                            if (isMinUsed && double.IsNaN(slipPlaneConstraints.XEntryMin))
                            {
                                slipPlaneConstraints.XEntryMin = 0;
                            }
                            else if (!isMinUsed)
                            {
                                slipPlaneConstraints.XEntryMin = double.NaN;
                            }
                            return;
                        }
                    case "IsXEntryMaxUsed":
                        {
                            var isMaxUsed = (bool)value;
                            if (isMaxUsed && double.IsNaN(slipPlaneConstraints.XEntryMax))
                            {
                                slipPlaneConstraints.XEntryMax = 0;
                            }
                            else if (!isMaxUsed)
                            {
                                slipPlaneConstraints.XEntryMax = double.NaN;
                            }
                            return;
                        }
                }
            }
        }

        public void HandleObject(object target, object value)
        {
        }

        public void SetVersion(string version)
        {
        }

        public void Upgrade(object[] target)
        {
        }
    }
}
