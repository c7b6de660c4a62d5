using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The place of a property in a property panel: first by category order, then by order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int categoryOrder, int order)
        {
            CategoryOrder = categoryOrder;
            Order = order;
        }

        public int CategoryOrder { get; private set; }

        public int Order { get; private set; }
    }
}
