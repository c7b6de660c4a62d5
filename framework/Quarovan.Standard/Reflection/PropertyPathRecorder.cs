using System.Dynamic;

namespace Quarovan.Standard.Reflection
{
    /// <summary>
    /// A stand-in object that records the chain of properties read from it, so that a lambda such
    /// as <c>m => m.SoilProfile.Layers</c> can be turned into the path "SoilProfile.Layers".
    /// </summary>
    internal sealed class PropertyPathRecorder : DynamicObject
    {
        internal PropertyPathRecorder(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = new PropertyPathRecorder(string.IsNullOrEmpty(Path) ? binder.Name : Path + "." + binder.Name);
            return true;
        }
    }
}
