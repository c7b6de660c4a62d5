/*
 * Lets the XML reader place a stored MStabProject "Geometry" value, which has no setter on the
 * project, into the soil profile of its stability model; no whole types are handled and no
 * upgrades are done.
 */
using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.IO.Xml;

namespace Quarovan.MStab {
    public class MStabXmlHandler : IXmlHandler {
        #region IXmlHandler Members

        public bool CanHandle(System.Type type, string property) {
            if (type == typeof(MStabProject) && property == "Geometry") return true;
            return false;
        }

        public bool CanHandle(System.Type type) {
            return false;
        }

        public System.Type GetFormerPropertyType(System.Type type, string property) {
            return null;
        }

        public void Handle(object target, string property, object value, object[] objects) {
            // The target's Stability and its SoilProfile must already exist when this value
            // arrives.
            if (target is MStabProject && property == "Geometry") {
                ((MStabProject)target).Stability.SoilProfile.Geometry = (GeometryData)value;
            }
        }

        public void HandleObject(object target, object value) {}

        public void SetVersion(string version) {}

        public void Upgrade(object[] target) {}

        #endregion IXmlHandler Members
    }
}
