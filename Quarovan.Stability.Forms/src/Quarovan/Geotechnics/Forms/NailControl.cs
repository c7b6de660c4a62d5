using Quarovan.Standard.Forms;
using Quarovan.WTIStability;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Edits the properties of a nail.
    /// </summary>
    public class NailControl : PropertyControl
    {
        public NailControl()
            : base(typeof(Nail))
        {
            Name = "Nail";
        }
    }
}
