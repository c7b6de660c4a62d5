using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard.EventPublisher
{
    /// <summary>
    /// Changes a property value or a list and publishes the change in one call.
    /// </summary>
    public static class DataEventPublisherHelper
    {
        /// <summary>
        /// Stores the value in the field, announced as a change of the selected property of the owner.
        /// </summary>
        public static void SetAndNotify<T, TValue>(this T owner, out TValue field, TValue value, Expression<Func<T, object>> property)
        {
            string name = PropertyName.Of(property);
            DataEventPublisher.BeforeChange(owner, name);
            field = value;
            DataEventPublisher.AfterChange(owner, name);
        }

        /// <summary>
        /// Passes the value to the setter, announced as a change of the selected property of the owner.
        /// </summary>
        public static void SetAndNotify<T, TValue>(this T owner, Action<TValue> setter, TValue value, Expression<Func<T, object>> property)
        {
            string name = PropertyName.Of(property);
            DataEventPublisher.BeforeChange(owner, name);
            setter(value);
            DataEventPublisher.AfterChange(owner, name);
        }

        /// <summary>
        /// Adds the item to the list and publishes the list as modified.
        /// </summary>
        public static void AddAndNotify<T>(this IList<T> list, T item)
        {
            DataEventPublisher.BeforeChange(list);
            list.Add(item);
            DataEventPublisher.Create(item);
            DataEventPublisher.DataListModified(list, item);
        }

        /// <summary>
        /// Removes the item from the list and publishes it as deleted and the list as modified.
        /// </summary>
        public static void RemoveAndNotify<T>(this IList<T> list, T item)
        {
            DataEventPublisher.BeforeChange(list);
            if (list.Remove(item))
            {
                DataEventPublisher.Delete(item);
                DataEventPublisher.DataListModified(list, item);
            }
        }
    }
}
