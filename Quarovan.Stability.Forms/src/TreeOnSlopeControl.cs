/*
 * Edits a TreeOnSlope object through a user control. The constructor builds the designer layout,
 * then pairs each label and spin editor with a TreeOnSlope property before calling
 * RepairRightAnchoredControls. Setting SelectedObject stores the object and hands it to Assign.
 */
using System.Windows.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public partial class TreeOnSlopeControl : UserControl, Quarovan.Standard.Forms.IPropertyControl
    {
        /// <summary>
        /// Null until SelectedObject is first set.
        /// </summary>
        TreeOnSlope treeOnSlope;

        public TreeOnSlopeControl()
        {
            this.InitializeComponent();

            (this as Quarovan.Standard.Forms.IPropertyControl).Name = "TreeOnSlope";

            // Properties are named by string, so renaming a TreeOnSlope property means updating
            // these literals too.
            this.BindTextValueAndUnit(this.XLabel, this.XEdit, typeof(TreeOnSlope), "X");
            this.BindTextValueAndUnit(this.ZLabel, this.ZEdit, typeof(TreeOnSlope), "Z");
            this.BindTextValueAndUnit(this.WindForceLabel, this.WindForceEdit, typeof(TreeOnSlope), "WindForce");
            this.BindTextValueAndUnit(this.WidthOfRootZoneLabel, this.WidthOfRootZoneEdit, typeof(TreeOnSlope), "WidthOfRootZone");
            this.BindTextValueAndUnit(this.AngleOfDistributionLabel, this.AngleOfDistributionEdit, typeof(TreeOnSlope), "AngleOfDistribution");

            this.RepairRightAnchoredControls();
        }

        public object SelectedObject
        {
            get
            {
                return treeOnSlope;
            }
            set
            {
                // A non-TreeOnSlope value throws InvalidCastException here, while null passes the
                // cast and reaches Assign.
                this.treeOnSlope = (TreeOnSlope)value;

                this.Assign(this.treeOnSlope);
            }
        }

        public bool IsVisible
        {
            get
            {
                return true;
            }
            
        }

        /// <summary>
        /// Explicit implementation that forwards to Control.Name, so the constructor's assignment
        /// of "TreeOnSlope" renames the control itself.
        /// </summary>
        string Quarovan.Standard.Forms.IPropertyControl.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }
    }
}
