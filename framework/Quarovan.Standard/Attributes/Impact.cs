namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// How a change of a property affects calculation results that were made before the change.
    /// </summary>
    public enum Impact
    {
        /// <summary>The change does not affect results.</summary>
        None,

        /// <summary>The change affects only presentation; results stay usable.</summary>
        Trivial,

        /// <summary>The change makes earlier results invalid.</summary>
        ValidType
    }
}
