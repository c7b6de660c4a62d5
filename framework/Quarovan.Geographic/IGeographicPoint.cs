namespace Quarovan.Geographic
{
    /// <summary>
    /// An object placed at a geographic (map) position.
    /// </summary>
    public interface IGeographicPoint
    {
        double X { get; set; }

        double Y { get; set; }
    }
}
