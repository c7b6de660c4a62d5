using System.Collections.Generic;
using System.Linq;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Keeps the reloadable views of the main window and hands them the models of each new or opened
    /// project.
    /// </summary>
    public class ReloadManager : IReloadManager
    {
        private readonly List<object> components = new List<object>();

        public void AddComponent(object component, object identifier)
        {
            if (!components.Contains(component))
            {
                components.Add(component);
            }
        }

        public void ApplyDataChangeToAll(IEnumerable<object> models)
        {
            object[] data = models.Where(m => m != null).ToArray();
            foreach (IReloadableUI component in components.OfType<IReloadableUI>())
            {
                component.UpdateData(data);
                component.Reload();
            }
        }
    }
}
