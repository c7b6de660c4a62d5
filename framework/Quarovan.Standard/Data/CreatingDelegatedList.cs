using System;

namespace Quarovan.Standard.Data
{
    /// <summary>
    /// A delegated list whose new items, e.g. a row added in a table, are made by CreateMethod.
    /// </summary>
    public class CreatingDelegatedList<T> : DelegatedList<T>
    {
        public Func<T> CreateMethod { get; set; }
    }
}
