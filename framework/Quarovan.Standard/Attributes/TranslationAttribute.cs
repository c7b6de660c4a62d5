using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The translation key of a property or command method, used instead of its name to look up
    /// its texts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
