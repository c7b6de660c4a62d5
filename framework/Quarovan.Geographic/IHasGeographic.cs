namespace Quarovan.Geographic
{
    /// <summary>
    /// An object that is shown on the map through its geographic representation.
    /// </summary>
    public interface IHasGeographic
    {
        IGeographic Geographic { get; }
    }
}
