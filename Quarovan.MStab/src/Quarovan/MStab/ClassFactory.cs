/*
 * Creates objects from a type's full name; MStabApplication passes this factory to XmlDeserializer
 * when it reads project files. A few known names are built directly with new. Any other name is
 * looked up in a name-to-type dictionary and built with Activator.CreateInstance. The dictionary
 * is filled by scanning every loaded assembly whose full name starts with "Quarovan", first in the
 * constructor and then for each assembly loaded later. assembliesList stops an assembly from being
 * scanned twice, and an unknown name returns null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.MStab.IO.Classic;
using Quarovan.Standard;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;

namespace Quarovan.MStab {
    public class ClassFactory : IClassFactory {
        public ClassFactory() {
            typesDictionary = new Dictionary<string, Type>();
            assembliesList = new List<string>();
            // The handler is attached before the first scan, so an assembly loaded during or after
            // that scan is still added; assembliesList filters out the repeats.
            AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
            UpdateTypeDictionaries();
        }

        public object Create(string aTypeFullName) {
            object createdType = null;
            // Only the MStabProject case keeps a reference to what it built, in mStabProject; that
            // field is overwritten by each later project created here.
            switch (aTypeFullName) { //use hard(er) coding to save time in app init
                case "Quarovan.MStab.MStabProject":
                    createdType = new MStabProject();
                    mStabProject = createdType as MStabProject;
                    break;
                case "Quarovan.Geotechnics.StressCurve":
                    createdType = new StressCurve();
                    break;
                case "Quarovan.Geometry.GeometryData":
                    createdType = new GeometryData();
                    break;
                case "Quarovan.Geotechnics.SoilModel":
                    createdType = new SoilModel();
                    break;
                case "Quarovan.WTIStability.StabilityModel":
                    createdType = new StabilityModel();
                    break;
                case "Quarovan.Geotechnics.GeotechnicsModel":
                    createdType = new GeotechnicsModel();
                    break;
                default:
                    // A name that no scanned assembly defines gives null; Activator.CreateInstance
                    // throws if the found type has no public parameterless constructor.
                    Type type = GetClassType(aTypeFullName);
                    if (type != null) {
                        createdType = Activator.CreateInstance(type);
                    }
                    break;
            }

            return createdType;
        }

        public object Create(Type aType) {
            // Goes through the same string switch, so the hard-coded types are built the same way
            // whether a Type or its name is passed.
            return Create(aType.FullName);
        }

        /// <summary>
        /// Returns the text after the last dot, e.g. "Quarovan.Geometry.GeometryData" gives
        /// "GeometryData", and a name without a dot comes back unchanged; RemoveEmptyEntries makes
        /// "A.B." give "B".
        /// </summary>
        private string GetShortName(string aTypeFullName) {
            if (aTypeFullName.IndexOf('.') != -1) {
                var splitName = aTypeFullName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                return (string)splitName.GetValue(splitName.Length - 1);
            }

            return aTypeFullName;
        }

        private void OnAssemblyLoad(object aObject, AssemblyLoadEventArgs aAssemblyLoadEventArgs) {
            UpdateTypesFromAssembly(aAssemblyLoadEventArgs.LoadedAssembly);
        }

        /// <summary>
        /// Update types dictionaries from all loaded Assemblies
        /// </summary>
        private void UpdateTypeDictionaries() {
            // Called from the constructor, when both collections are still empty.
            typesDictionary.Clear();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            var nrAssemblies = assemblies.Length;
            if (nrAssemblies > 0) {
                for (var i = 0; i < nrAssemblies; i++) {
                    UpdateTypesFromAssembly(assemblies[i]);
                }
            }
        }

        private void UpdateTypesFromAssembly(Assembly aAssembly) {
            // Only assemblies whose full name starts with "Quarovan" are scanned, and each is scanned
            // only once.
            if (!assembliesList.Contains(aAssembly.FullName) && aAssembly.FullName.StartsWith("Quarovan")) {
                try {
                    // GetTypes can throw when some types fail to load; the catch below swallows
                    // that and the assembly is left unrecorded, so none of its types are added.
                    var aTypes = aAssembly.GetTypes();
                    if (aTypes.Length > 0) {
                        // An assembly with no types is never recorded, so it passes the filter
                        // again if it is seen again.
                        if (!assembliesList.Contains(aAssembly.FullName))
                            assembliesList.Add(aAssembly.FullName);
                        foreach (var type in aTypes) {
                            // The first type registered under a full name wins; the same name from
                            // a later assembly is ignored.
                            if (!typesDictionary.ContainsKey(type.FullName))
                                typesDictionary.Add(type.FullName, type);
                        }
                    }
                } catch {
                    //ignore
                }
            }
        }

        private Type GetClassType(string aName) {
            if (typesDictionary.ContainsKey(aName))
                return typesDictionary[aName];
            return null;
        }

        /// <summary>
        /// Full names of the assemblies already scanned.
        /// </summary>
        private List<string> assembliesList;
        private MStabProject mStabProject;
        /// <summary>
        /// Maps a type's full name to its Type; Create falls back on it for names outside its
        /// switch.
        /// </summary>
        private Dictionary<string, Type> typesDictionary;
    }
}
