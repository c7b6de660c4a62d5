using System;

namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// Reads data of older file versions: takes over properties or objects that the XML reader can
    /// no longer map onto the current classes.
    /// </summary>
    public interface IXmlHandler
    {
        /// <summary>
        /// Whether this handler takes over the stored property of the given type.
        /// </summary>
        bool CanHandle(Type type, string property);

        /// <summary>
        /// Whether this handler takes over stored objects of the given type as a whole.
        /// </summary>
        bool CanHandle(Type type);

        /// <summary>
        /// The type the property had in older files, so its stored value can be read as that type;
        /// null when unknown.
        /// </summary>
        Type GetFormerPropertyType(Type type, string property);

        /// <summary>
        /// Applies the stored value of the property to the target; objects are the objects read so far.
        /// </summary>
        void Handle(object target, string property, object value, object[] objects);

        /// <summary>
        /// Applies a stored object that <see cref="CanHandle(Type)"/> accepted to the target.
        /// </summary>
        void HandleObject(object target, object value);

        /// <summary>
        /// Tells the handler the version of the file being read.
        /// </summary>
        void SetVersion(string version);

        /// <summary>
        /// Upgrades the objects read from an older file after reading has finished.
        /// </summary>
        void Upgrade(object[] target);
    }
}
