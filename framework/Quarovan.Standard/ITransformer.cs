namespace Quarovan.Standard
{
    /// <summary>
    /// Transforms stored property values into the values that are shown and used (for example mean
    /// values into design values) and back.
    /// </summary>
    public interface ITransformer
    {
        /// <summary>
        /// The transformed value of the property of the owner, or defaultValue when the transformer
        /// does not handle it.
        /// </summary>
        double GetTransformedValue(object owner, string property, double defaultValue);

        /// <summary>
        /// Stores a transformed value and returns the value to keep; the value itself when the
        /// transformer does not handle the property.
        /// </summary>
        double SetTransformedValue(object owner, string property, double transformedValue);
    }
}
