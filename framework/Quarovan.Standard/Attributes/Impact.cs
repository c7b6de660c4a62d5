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
        ValidType,

        /// <summary>The change invalidates the calculation results; they are thrown away.</summary>
        Computation,

        /// <summary>The change concerns only the changed object itself.</summary>
        Self,

        /// <summary>The property cannot be changed by the user.</summary>
        ReadOnly
    }
}
