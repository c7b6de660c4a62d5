/*
 * Shows the start and end X and Z coordinates of a ForbiddenLines object in four spin editors. The
 * constructor pairs each label and editor with a ForbiddenLines property name, and setting
 * SelectedObject stores the object and passes it to BindSupport.Assign with this control.
 */
using System.Windows.Forms;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public partial class ForbiddenLineControl : UserControl, IPropertyControl
    {
        private ForbiddenLines forbiddenLine;

        public ForbiddenLineControl()
        {
            this.InitializeComponent();

            (( IPropertyControl )this).Name = "Forbidden Line";

            BindSupport.BindTextValueAndUnit(this, this.XStartLabel, this.XStartEdit, typeof(ForbiddenLines), "StartX");
            BindSupport.BindTextValueAndUnit(this, this.XEndLabel, this.XEndEdit, typeof(ForbiddenLines), "EndX");

            BindSupport.BindTextValueAndUnit(this, this.ZStartLabel, this.ZStartEdit, typeof(ForbiddenLines),"StartZ");
            BindSupport.BindTextValueAndUnit(this, this.ZEndLabel, this.ZEndEdit, typeof(ForbiddenLines), "EndZ");

            FormsSupport.RepairRightAnchoredControls(this);
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            get
            {
                return this.forbiddenLine;
            }
            set
            {
                // Any other type throws InvalidCastException here, while null passes the cast.
                this.forbiddenLine = (ForbiddenLines) value;

                BindSupport.Assign(this, this.forbiddenLine);
            }
        }

        public bool IsVisible
        {
            get { return true; }
        }

        string IPropertyControl.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion
    }
}
