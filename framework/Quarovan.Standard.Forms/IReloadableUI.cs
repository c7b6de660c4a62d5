namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// A view that a reload manager refreshes when the models of the program are replaced.
    /// </summary>
    public interface IReloadableUI
    {
        void RegisterUIComponent(IReloadManager reloadManager);

        void Reload();

        /// <summary>
        /// Hands the view the current models; it takes those of the types it shows.
        /// </summary>
        void UpdateData(params object[] models);
    }
}
