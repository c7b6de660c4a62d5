namespace Quarovan.WTIStability
{
    /// <summary>
    /// Supplies the horizontal range over which tangent lines are drawn.
    /// </summary>
    public interface ITangentLinesBoundaries
    {
        double XLeft { get; }

        double XRight { get; }
    }
}
