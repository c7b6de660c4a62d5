namespace Quarovan.Geographic
{
    /// <summary>
    /// An object with a place on the map, such as a dike location.
    /// </summary>
    public interface IGeographic
    {
    }
}
