/*
 * Edits the soil material and aquifer flag of a SoilLayer2D. A label and combo box are bound to
 * Soil, a check box to IsAquifer, and a nested material editor takes the chosen Soil as its own
 * SelectedObject. All bindings are declared on the type in the constructor, and setting
 * SelectedObject passes the layer to BindSupport.Assign.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Quarovan.Geotechnics;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;


namespace Quarovan.Stability.Forms
{
    public partial class SoilSurfacePropertyControl : UserControl, IPropertyControl
    {
        private object selectedObject;

        public SoilSurfacePropertyControl()
        {
            InitializeComponent();

            Name = "Material";

            BindSupport.BindTextAndValue(this, SoilLabel, SoilValue, typeof(SoilLayer2D), "Soil");

            BindSupport.Bind(this, AquiferCheckEdit, typeof (SoilLayer2D), "IsAquifer", BindingType.CheckBox);

            // BindingType.SelectedObject makes the editor work on the Soil value itself. AutoSize
            // with AutoScroll off lets the editor grow to its content, so scrolling is left to
            // this control, whose AutoScroll is on.
            BindSupport.Bind(this, SoilEditor, typeof(SoilLayer2D), "Soil", BindingType.SelectedObject);
            SoilEditor.AutoSize = true;
            SoilEditor.AutoScroll = false;

            FormsSupport.RepairRightAnchoredControls(this);
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            get
            {
                return selectedObject;
            }
            set
            {
                // Stored untyped, so any object, including null, is kept and handed to Assign
                // unchanged.
                selectedObject = value;
                BindSupport.Assign(this, value);
            }
        }

        public bool IsVisible
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
