namespace Quarovan.Standard
{
    /// <summary>
    /// Tells per property whether it is shown and whether it can be edited.
    /// </summary>
    public interface IVisibleEnabled
    {
        bool IsVisible(string property);

        bool IsEnabled(string property);
    }
}
