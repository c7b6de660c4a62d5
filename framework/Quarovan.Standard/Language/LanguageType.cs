namespace Quarovan.Standard.Language
{
    /// <summary>
    /// The languages that texts are translated into; English is the language of the resources themselves.
    /// </summary>
    public enum LanguageType
    {
        English,
        Dutch
    }
}
