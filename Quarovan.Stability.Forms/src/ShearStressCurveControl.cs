/*
 * Shows a ShearStressCurve in a grid and a line chart, and is used as a property page. The
 * constructor registers both views with BindSupport against the curve type's ShearStresses member.
 * The chart call also names Distance and Sigma as the members to plot. Setting SelectedObject
 * stores the curve and hands it to BindSupport.Assign, which fills the bound views from that
 * curve.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using Quarovan.Geometry;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Reflection;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;

namespace Quarovan.Stability.Forms
{
    public partial class ShearStressCurveControl : UserControl, IPropertyControl
    {
        /// <summary>
        ///   The <see cref = "ShearStressCurve" /> instance put inside the grid views
        /// </summary>
        private ShearStressCurve shearStressCurve;

        public ShearStressCurveControl()
        {
            InitializeComponent();

            Name = "Shear Stress table";

            // The grid and the chart are bound on the type rather than on an instance, so both
            // exist before any curve is assigned and both read the same ShearStresses member.
            Quarovan.Standard.Forms.DExpress.BindSupport.Bind(this, ShearStressGridViewControl, typeof(ShearStressCurve), "ShearStresses");
            Quarovan.Standard.Forms.DExpress.BindSupport.Bind(this, ShearStressChart, typeof(ShearStressCurve), "ShearStresses", "Distance", "Sigma");

            FormsSupport.RepairRightAnchoredControls(this);
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            get
            {
                return shearStressCurve;
            }
            set
            {
                // The cast throws InvalidCastException for any object that is not a
                // ShearStressCurve. A null value passes the cast and reaches Assign as null.
                shearStressCurve = (ShearStressCurve)value;

                BindSupport.Assign(this, shearStressCurve);
            }
        }

        public bool IsVisible
        {
            get
            {
                // Always reports visible, whatever curve is assigned.
                return true;
            }
        }

        #endregion
    }
}
