using Quarovan.Standard.Forms;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Edits the properties of a soil.
    /// </summary>
    public class MaterialEditorDialog : PropertyControl
    {
        public MaterialEditorDialog()
            : base(typeof(Soil))
        {
        }
    }
}
