using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Puts editors for properties on bars.
    /// </summary>
    public static class BarItemExtensions
    {
        /// <summary>
        /// Adds an editor of the given kind and width to the bar, bound within the owner to the
        /// selected property of T: it shows the value and the property's domain, and sets the value
        /// the user picks.
        /// </summary>
        public static void CreateAndBindBarItem<T>(Bar bar, RepositoryItem edit, Control owner, Expression<Func<T, object>> property, int width)
        {
            var editItem = new BarEditItem { Edit = edit, Width = width };
            bar.AddItem(editItem);
            owner.Bind(editItem, typeof(T), PropertyName.Of(property));
        }
    }
}
