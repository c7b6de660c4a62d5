namespace Quarovan.WTIStability
{
    using System;
    using System.Collections.Generic;

    using Quarovan.Standard.Language;

    /// <summary>
    /// Combobox values for distributions
    /// </summary>    
    public class DistributionValues
    {
        /// <summary>
        /// The list order is the index contract: 0 normal, 1 log-normal, 2 none. GetStringValue and
        /// GetIntValue both rely on it.
        /// </summary>
        private readonly List<string> items;
        /// <summary>
        /// Instance fields initialise before the constructor body, so the three labels exist when
        /// the list is built.
        /// </summary>
        private readonly string val1 = GetTranslatedDistributionValue(Val1);
        private readonly string val2 = GetTranslatedDistributionValue(Val2);
        private readonly string val3 = GetTranslatedDistributionValue(Val3);

        /// <summary>
        /// Static field, read once per type load; it is used as a format string with the unknown
        /// value as argument 0.
        /// </summary>
        private static readonly string StringValueNotSupported = LocalizationManager.GetTranslatedText(typeof(DistributionValues), DistributionStringValueNotSupported);
        
        private const string Val1 = "probabilisticDefaultDistributionVal1";
        private const string Val2 = "probabilisticDefaultDistributionVal2";
        private const string Val3 = "probabilisticDefaultDistributionVal3";
        private const string DistributionStringValueNotSupported = "distributionStringValueNotSupported";

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionValues"/> class.
        /// </summary>
        public DistributionValues()
        {
            this.items = new List<string>() { this.val1, this.val2, this.val3 };
        }

        /// <summary>
        /// Gets the names of the distributions strings.
        /// </summary>
        /// <returns>The names of the distributions strings.</returns>
        public System.Collections.ICollection GetNames()
        {
            return this.items;
        }

        /// <summary>
        /// Gets the string value for the given distribution index.
        /// </summary>
        /// <param name="val">The distribution index.</param>
        /// <returns>The string value for the given distribution index.</returns>
        public string GetStringValue(int val)
        {
            // An index outside 0 to 2 throws ArgumentOutOfRangeException, not
            // NotSupportedException.
            return this.items[val];
        }

        /// <summary>
        /// Gets the integer value of the distribution for the given string.
        /// </summary>
        /// <param name="val">The distribution string value.</param>
        /// <returns>The index in the collection</returns>
        /// <exception cref="System.NotSupportedException"/>
        public int GetIntValue(string val)
        {
            // The match is exact and case-sensitive on the translated label, so a label saved
            // under another language is not found.
            var index = this.items.IndexOf(val);
            if (index == -1)
            {
                throw new NotSupportedException(string.Format(StringValueNotSupported, val));
            }

            return index;
        }

        /// <summary>
        /// Falls back to an English label when no translation is found, so the list never holds an
        /// empty entry.
        /// </summary>
        private static string GetTranslatedDistributionValue(string id)
        {
            switch(id)
            {
                case Val1:
                    var translatedVal1 = LocalizationManager.GetTranslatedText(typeof(DistributionValues), Val1);
                    return !string.IsNullOrEmpty(translatedVal1)
                               ? translatedVal1
                               : "Normal";
                case Val2:
                    var translatedVal2 = LocalizationManager.GetTranslatedText(typeof(DistributionValues), Val2);
                    return !string.IsNullOrEmpty(translatedVal2)
                               ? translatedVal2
                               : "Log Normal";
                case Val3:
                    var translatedVal3 = LocalizationManager.GetTranslatedText(typeof(DistributionValues), Val3);
                    return !string.IsNullOrEmpty(translatedVal3)
                               ? translatedVal3
                               : "None";
                // Only the three known ids are accepted; any other id throws.
                default:
                    throw new NotSupportedException(string.Format(StringValueNotSupported, id));    
            }
        }
    }
}
