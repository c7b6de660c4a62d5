using System.Collections.Generic;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// Keeps the reloadable views of the program and hands them the models after a new or opened
    /// project.
    /// </summary>
    public interface IReloadManager
    {
        /// <summary>
        /// Adds the view; the identifier tells views of one kind apart and may be null. Only a view
        /// that is an <see cref="IReloadableUI"/> is handed the models.
        /// </summary>
        void AddComponent(object component, object identifier);

        /// <summary>
        /// Hands every added view the models of the new or opened project and lets it reload.
        /// </summary>
        void ApplyDataChangeToAll(IEnumerable<object> models);
    }
}
