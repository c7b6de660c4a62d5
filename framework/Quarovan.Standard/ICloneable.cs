namespace Quarovan.Standard
{
    /// <summary>
    /// An object that makes a deep copy of itself.
    /// </summary>
    public interface ICloneable<T>
    {
        T Clone();
    }
}
