namespace Quarovan.Standard
{
    /// <summary>
    /// An object with a name the user can see and change.
    /// </summary>
    public interface IName
    {
        string Name { get; set; }
    }
}
