/*
 * Wraps a generated property control for the Location of a StabilityDikeLocationInfo and keeps
 * this control's scroll extent in step with that inner control's height. The constructor creates
 * the inner control once, fills it into this control and hooks VisibleChanged on the labels found
 * inside its group boxes. Each such change resets the height of AutoScrollMinSize to the inner
 * control's PreferredSize height. Setting SelectedObject passes the info's Location to the inner
 * control, or null for anything else.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using DevExpress.XtraEditors;
using Quarovan.WTIStability;
using UserControl = System.Windows.Forms.UserControl;

namespace Quarovan.Stability.Forms
{
    public partial class StabilityDikeLocationInfoWaternetPropertiesControl : UserControl, IPropertyControl
    {
        /// <summary>
        /// Created once in the constructor and reused for every selection; only its SelectedObject
        /// changes afterwards.
        /// </summary>
        private readonly PropertyControl waternetPropertiesControl;
        private StabilityDikeLocationInfo stabilityDikeLocationInfo;

        public StabilityDikeLocationInfoWaternetPropertiesControl()
        {
            InitializeComponent();

            Name = "Waternet";
            Text = "Waternet";

            Dock = DockStyle.Fill;

            waternetPropertiesControl = CreateWaternetPropertiesControl();
            Controls.Add(waternetPropertiesControl);
        }

        private PropertyControl CreateWaternetPropertiesControl()
        {
            var waternetLocationPropertiesControl = PropertyControlFactory<Location>.GetPropertyControl();

            waternetLocationPropertiesControl.Dock = DockStyle.Fill;

            // A Fill-docked child is sized to this control's client area, so it never widens the
            // scroll range on its own. For that reason the minimum scroll size is maintained
            // explicitly.
            FixScrollingForFillDockedControls(waternetLocationPropertiesControl);

            return waternetLocationPropertiesControl;
        }

        private void FixScrollingForFillDockedControls(Control propertyControl)
        {
            SubscribeSyncingFromPreferredHeightToAutoScrollMinSize(propertyControl);
        }

        private void ConfigureWaternetPropertiesControl()
        {
            // Null, or a value that was not a StabilityDikeLocationInfo, clears the inner control
            // so that no earlier Location stays on show.
            if (stabilityDikeLocationInfo == null)
            {
                waternetPropertiesControl.SelectedObject = null;
                return;
            }

            waternetPropertiesControl.SelectedObject = stabilityDikeLocationInfo.Location;
        }

        private void SubscribeSyncingFromPreferredHeightToAutoScrollMinSize(Control propertyControl)
        {
            // The set of labels is collected once, at construction, so only labels present at that
            // moment get hooked.
            var controlsAffectingPreferredSize = GetControlsImpactingPreferredSize(propertyControl);

            foreach (Control control in controlsAffectingPreferredSize)
            {
                RelateVisibilityChangesToPreferredHeightChanges(control);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> GetControlsImpactingPreferredSize(
            Control propertyControl)
        {
            // The query searches exactly three levels. It takes GroupControls directly on the
            // property control, then the UserControls inside them that implement
            // ILabelEditControl, then the direct children of those that are a DevExpress
            // LabelControl or a WinForms Label. The query is deferred and runs when the caller
            // enumerates it.
            var labelControls = propertyControl.Controls.OfType<GroupControl>()
                .SelectMany(gc => gc.Controls.OfType<UserControl>())
                .Where(uc => uc is ILabelEditControl)
                .SelectMany(gc => gc.Controls.OfType<Control>())
                .Where(c => c is DevExpress.XtraEditors.LabelControl || c is Label);

            return labelControls;
        }

        private void RelateVisibilityChangesToPreferredHeightChanges(Control control)
        {
            control.VisibleChanged += UpdateAutoScrollMinSizeToPreferredHeight;
        }

        private void UpdateAutoScrollMinSizeToPreferredHeight(object sender, EventArgs eventArgs)
        {
            // Keeps the width and replaces only the height, whichever label raised the event. For
            // example, if the inner control prefers a height of 640 at the 191-high designer size,
            // a vertical scroll range of 640 results.
            AutoScrollMinSize = new System.Drawing.Size(AutoScrollMinSize.Width,
                                                        waternetPropertiesControl.PreferredSize.Height);
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            get
            {
                return stabilityDikeLocationInfo;
            }
            set
            {
                // The as-cast turns any other type into null instead of throwing.
                stabilityDikeLocationInfo = value as StabilityDikeLocationInfo;

                ConfigureWaternetPropertiesControl();
            }
        }

        public bool IsVisible
        {
            get
            {
                // Visible only while a StabilityDikeLocationInfo is selected.
                return stabilityDikeLocationInfo != null;
            }
        }

        #endregion
    }
}
