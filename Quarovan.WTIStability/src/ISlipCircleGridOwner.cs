namespace Quarovan.WTIStability
{
    /// <summary>
    /// Marks the slip plane definition (slip circle or Uplift-Van plane) that owns a calculation grid
    /// or fixed point.
    /// </summary>
    public interface ISlipCircleGridOwner
    {
        /// <summary>
        /// The tangent lines that go with the owner's grid.
        /// </summary>
        SlipCircleTangentLine SlipCircleTangentLine { get; }
    }
}
