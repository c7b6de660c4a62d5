namespace Quarovan.Standard.Data
{
    /// <summary>
    /// A method that handles one item, e.g. an item added to a <see cref="DelegatedList{T}"/>.
    /// </summary>
    public delegate void SingleArgumentDelegate<T>(T item);
}
