namespace Quarovan.Standard.Units
{
    /// <summary>
    /// The unit in which an angle property holds its value.
    /// </summary>
    public enum GeometryAngleUnit
    {
        Degree,
        Radian
    }
}
