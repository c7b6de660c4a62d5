using System;
using System.Collections.Generic;

namespace Quarovan.Geotechnics.Mechanisms
{
    /// <summary>
    /// Knows which characteristic points the supported mechanism works with.
    /// </summary>
    public static class MechanismSupport
    {
        private static readonly Dictionary<Mechanism, CharacteristicPointType[]> pointTypesPerMechanism =
            new Dictionary<Mechanism, CharacteristicPointType[]>
            {
                {
                    Mechanism.StabilityInside, new[]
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
        /// True when a mechanism uses points of this type, so the type is shown and annotated.
        /// </summary>
        public static bool IsMechanismVisible(CharacteristicPointType pointType)
        {
            foreach (CharacteristicPointType[] pointTypes in pointTypesPerMechanism.Values)
            {
                if (Array.IndexOf(pointTypes, pointType) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
