using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Quarovan.Standard.Language
{
    /// <summary>
    /// Translates text keys for the current UI culture, using the string resources of the assembly
    /// that defines the asking type; a key without a translation is returned as it is.
    /// </summary>
    public static class LocalizationManager
    {
        private static readonly Dictionary<Assembly, ResourceManager[]> resourceManagers = new Dictionary<Assembly, ResourceManager[]>();

        /// <summary>
        /// The language that texts are looked up in; a text without a translation keeps its English form.
        /// </summary>
        public static LanguageType CurrentLanguage { get; set; }

        /// <param name="source">The asking object, or its type.</param>
        /// <param name="key">The text key.</param>
        public static string GetTranslatedText(object source, string key)
        {
            Type type = source as Type ?? (source != null ? source.GetType() : null);
            if (type != null)
            {
                foreach (ResourceManager manager in GetResourceManagers(type.Assembly))
                {
                    string text = TryGetString(manager, key);
                    if (text != null)
                    {
                        return text;
                    }
                }
            }

            return key;
        }

        private static string TryGetString(ResourceManager manager, string key)
        {
            try
            {
                return manager.GetString(key, CurrentLanguage == LanguageType.Dutch ? CultureInfo.GetCultureInfo("nl-NL") : CultureInfo.InvariantCulture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                // The entry exists but is not a string.
                return null;
            }
        }

        private static ResourceManager[] GetResourceManagers(Assembly assembly)
        {
            lock (resourceManagers)
            {
                ResourceManager[] managers;
                if (!resourceManagers.TryGetValue(assembly, out managers))
                {
                    const string extension = ".resources";
                    string[] names;
                    try
                    {
                        names = assembly.GetManifestResourceNames();
                    }
                    catch (NotSupportedException)
                    {
                        // Dynamic assemblies have no resources.
                        names = new string[0];
                    }

                    managers = names.Where(name => name.EndsWith(extension, StringComparison.Ordinal))
                                    .Select(name => new ResourceManager(name.Substring(0, name.Length - extension.Length), assembly))
                                    .ToArray();
                    resourceManagers.Add(assembly, managers);
                }

                return managers;
            }
        }
    }
}
