namespace Quarovan.Geotechnics.Validation
{
    /// <summary>
    /// Checks the characteristic points of a surface line against the shape of a dike.
    /// </summary>
    public static class SurfaceLine2Validator
    {
        /// <summary>
        /// The order runs from the river side to the polder side, and the x check walks it in this
        /// order, so a new type must be placed where it lies across the dike.
        /// </summary>
        private static readonly CharacteristicPointType[] pointTypesFromRiverToPolder =
        {
            CharacteristicPointType.SurfaceLevelOutside,
            CharacteristicPointType.DikeToeAtRiver,
            CharacteristicPointType.ShoulderTopOutside,
            CharacteristicPointType.ShoulderBaseOutside,
            CharacteristicPointType.DikeTopAtRiver,
            CharacteristicPointType.DikeTopAtPolder,
            CharacteristicPointType.ShoulderBaseInside,
            CharacteristicPointType.ShoulderTopInside,
            CharacteristicPointType.DikeToeAtPolder,
            CharacteristicPointType.DitchDikeSide,
            CharacteristicPointType.BottomDitchDikeSide,
            CharacteristicPointType.BottomDitchPolderSide,
            CharacteristicPointType.DitchPolderSide,
            CharacteristicPointType.SurfaceLevelInside
        };

        /// <summary>
        /// True when the defined points lie in river-to-polder order with non-decreasing x.
        /// </summary>
        public static bool AreAllCharacteristicPointsXCoordinatesAscending(SurfaceLine2 surfaceLine)
        {
            // A missing line fails the check rather than throwing.
            if (surfaceLine == null)
            {
                return false;
            }
            // Starting at negative infinity lets the first defined point pass whatever its x.
            double previousX = double.NegativeInfinity;
            foreach (CharacteristicPointType pointType in pointTypesFromRiverToPolder)
            {
                // Undefined points are skipped, so the check only compares defined neighbours,
                // e.g. toe at river with dike top at river when there is no shoulder.
                if (!surfaceLine.IsDefined(pointType))
                {
                    continue;
                }
                double x = surfaceLine.CharacteristicPoints.GetGeometryPoint(pointType).X;
                // Equal x passes, so coinciding points are allowed. There is no tolerance: 10
                // followed by 9.9999999 fails.
                if (x < previousX)
                {
                    return false;
                }
                previousX = x;
            }
            return true;
        }

        /// <summary>
        /// True when no dike top lies below its toe and no ditch bottom lies above its ditch side.
        /// </summary>
        public static bool AreAllCharacteristicPointsInCorrectShape(SurfaceLine2 surfaceLine)
        {
            if (surfaceLine == null)
            {
                return false;
            }
            // Each pair is checked only when both points are defined, and the line must pass all
            // four.
            return IsNotBelow(surfaceLine, CharacteristicPointType.DikeTopAtRiver, CharacteristicPointType.DikeToeAtRiver) &&
                   IsNotBelow(surfaceLine, CharacteristicPointType.DikeTopAtPolder, CharacteristicPointType.DikeToeAtPolder) &&
                   IsNotBelow(surfaceLine, CharacteristicPointType.DitchDikeSide, CharacteristicPointType.BottomDitchDikeSide) &&
                   IsNotBelow(surfaceLine, CharacteristicPointType.DitchPolderSide, CharacteristicPointType.BottomDitchPolderSide);
        }

        /// <summary>
        /// A pair with an undefined point counts as correct.
        /// </summary>
        private static bool IsNotBelow(SurfaceLine2 surfaceLine, CharacteristicPointType upperType, CharacteristicPointType lowerType)
        {
            if (!surfaceLine.IsDefined(upperType) || !surfaceLine.IsDefined(lowerType))
            {
                return true;
            }
            // Equal heights pass, e.g. a flat ditch bottom level with its side.
            return surfaceLine.CharacteristicPoints.GetGeometryPoint(upperType).Z >=
                   surfaceLine.CharacteristicPoints.GetGeometryPoint(lowerType).Z;
        }
    }
}
