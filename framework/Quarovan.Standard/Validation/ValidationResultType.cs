namespace Quarovan.Standard.Validation
{
    /// <summary>
    /// The severity of a validation message.
    /// </summary>
    public enum ValidationResultType
    {
        Error,
        Warning
    }
}
