namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The role of a point on a surface line, listed from the river side to the polder side.
    /// </summary>
    public enum CharacteristicPointType
    {
        NoPoint,
        SurfaceLevelOutside,
        DikeToeAtRiver,
        ShoulderTopOutside,
        ShoulderBaseOutside,
        DikeTopAtRiver,
        TrafficLoadOutside,
        TrafficLoadInside,
        DikeTopAtPolder,
        ShoulderBaseInside,
        ShoulderTopInside,
        DikeToeAtPolder,
        DitchDikeSide,
        BottomDitchDikeSide,
        BottomDitchPolderSide,
        DitchPolderSide,
        SurfaceLevelInside,
        AquiferBegin,
        AquiferEnd,
        NonWaterRetainingObjectBeginLeftSide,
        NonWaterRetainingObjectEndLeftSide,
        NonWaterRetainingObjectBeginRightSide,
        NonWaterRetainingObjectEndRightSide
    }
}
