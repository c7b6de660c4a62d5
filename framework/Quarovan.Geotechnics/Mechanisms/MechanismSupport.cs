using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Quarovan.Geotechnics.Mechanisms
{
    /// <summary>
    /// Knows the mechanisms the program deals with and the characteristic points each works with.
    /// </summary>
    public static class MechanismSupport
    {
        private static readonly Dictionary<Mechanism, CharacteristicPointType[]> pointTypesPerMechanism =
            new Dictionary<Mechanism, CharacteristicPointType[]>
            {
                {
                    Mechanism.MacrostabilityInwards, new[]
                    {
                        CharacteristicPointType.SurfaceLevelOutside,
                        CharacteristicPointType.DikeToeAtRiver,
                        CharacteristicPointType.ShoulderTopOutside,
                        CharacteristicPointType.ShoulderBaseOutside,
                        CharacteristicPointType.DikeTopAtRiver,
                        CharacteristicPointType.TrafficLoadOutside,
                        CharacteristicPointType.TrafficLoadInside,
                        CharacteristicPointType.DikeTopAtPolder,
                        CharacteristicPointType.ShoulderBaseInside,
                        CharacteristicPointType.ShoulderTopInside,
                        CharacteristicPointType.DikeToeAtPolder,
                        CharacteristicPointType.DitchDikeSide,
                        CharacteristicPointType.BottomDitchDikeSide,
                        CharacteristicPointType.BottomDitchPolderSide,
                        CharacteristicPointType.DitchPolderSide,
                        CharacteristicPointType.SurfaceLevelInside
                    }
                }
            };

        /// <summary>
        /// The mechanisms the program deals with; by default all of them.
        /// </summary>
        public static Mechanism[] Mechanisms { get; set; } = (Mechanism[])Enum.GetValues(typeof(Mechanism));

        /// <summary>
        /// True when one of the program's mechanisms uses points of this type, so the type is shown
        /// and annotated.
        /// </summary>
        public static bool IsMechanismVisible(CharacteristicPointType pointType)
        {
            return IsPointTypeOfMechanisms(pointType, Mechanisms);
        }

        /// <summary>
        /// True when the property of the type has no Mechanism attribute or names one of the
        /// program's mechanisms.
        /// </summary>
        public static bool IsMechanismVisible(Type type, string property)
        {
            PropertyInfo info = type.GetProperty(property);
            var attribute = info == null ? null : (MechanismAttribute)Attribute.GetCustomAttribute(info, typeof(MechanismAttribute));
            return attribute == null || attribute.Mechanisms.Any(m => Array.IndexOf(Mechanisms, m) >= 0);
        }

        internal static bool IsPointTypeOfMechanisms(CharacteristicPointType pointType, IEnumerable<Mechanism> mechanisms)
        {
            foreach (Mechanism mechanism in mechanisms)
            {
                CharacteristicPointType[] pointTypes;
                if (pointTypesPerMechanism.TryGetValue(mechanism, out pointTypes) && Array.IndexOf(pointTypes, pointType) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
