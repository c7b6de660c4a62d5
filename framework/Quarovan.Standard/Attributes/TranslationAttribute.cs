using System;

namespace Quarovan.Standard.Attributes
{
    /// <summary>
    /// The translation key of a property, used instead of the property name to look up its texts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
