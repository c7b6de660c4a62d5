/*
 * Shows the zone-area settings of a stability model in one user control. The constructor declares
 * the bindings: two go from the control to StabilityModel properties, and every ZoneAreas property
 * is bound on Zone1And2Group, including the editors placed in the other groups. It then localizes
 * the groups, sizes them, and subscribes to the data-loaded event. When a StabilityModel is
 * published, or OnLoadPropertyControl runs, BindtextEdits gives the model to the control and the
 * model's SafetyZoneAreas to Zone1And2Group, which fills all the bound editors. The bindings have
 * to exist before that assignment, because assigning is what pushes values into them.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quarovan.Standard;
using Quarovan.Geometry;
using Quarovan.Standard.Forms;
using Quarovan.Geotechnics;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.EventPublisher;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public partial class ZoneAreaDialog : UserControl, IPropertyControl
    {
        /// <summary>
        /// The last StabilityModel received from the loaded event. It stays null until a model is
        /// published, and until then BindtextEdits does nothing.
        /// </summary>
        StabilityModel stabilityModel;
             
        public ZoneAreaDialog()
        {
            InitializeComponent();
            // IPropertyControl.Name reads and writes this same Name.
            this.Name = "ZoneAreas";

            //Common (StabilityModel)
            BindSupport.Bind(this, zonePlotCheckEdit, typeof(StabilityModel),"HasZonePlot");
            // This binding is made with both text and visibility binding types, so the checkbox's
            // caption and its visibility both come from IsDOVCalculation.
            BindSupport.Bind(Zone1And2Group, DikesOnPeatEdit, typeof(ZoneAreas), "IsDOVCalculation", BindingType.Text|BindingType.Visibility);

            //--------------------------
            //Group Overtopping (ZoneAreas)
            BindSupport.Bind(this, SafetyOvertoppingGroup, typeof(StabilityModel), "SafetyZoneAreas"); 

            //--------------------------
            //Group Stability Calculation (ZoneAreas)
            BindSupport.Bind(this, StabilityCalculationGroup, typeof(StabilityModel), "SafetyZoneAreas"); 
 
            //--------------------------
            //Group Calculation (ZoneAreas)
            BindSupport.Bind(this, CalculationGroupControl, typeof(StabilityModel), "SafetyZoneAreas"); 

            //--------------------------
            //Group Zone3 (ZoneAreas)
            BindSupport.Bind(this, Zone3Group, typeof(StabilityModel), "SafetyZoneAreas"); 

            //--------------------------
            //Group (Zone1&Zone2) (ZoneAreas)
            BindSupport.Bind(this, Zone1And2Group, typeof(StabilityModel), "SafetyZoneAreas");

            // text edits
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, dikeTableHeightLabel, dikeTableHeightEdit, typeof(ZoneAreas), "DikeTableHeight");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, startXCoordinateLabel, startXCoordinateEdit, typeof(ZoneAreas), "RestProfileStartX");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, designLevelInfluenceAtXLabel, designLevelInfluenceAtXEdit, typeof(ZoneAreas), "DesignLevelInfluenceX");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, designLevelInfluenceAtYLabel, designLevelInfluenceAtYEdit, typeof(ZoneAreas), "DesignLevelInfluenceY");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, requiredSafety1aLabel, requiredSafety1aEdit, typeof(ZoneAreas), "SafetyZone1a");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, requiredSafety1bLabel, requiredSafety1bEdit, typeof(ZoneAreas), "SafetyZone1b");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, requiredSafety2aLabel, requiredSafety2aEdit, typeof(ZoneAreas), "SafetyZone2a");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, requiredSafety2bLabel, requiredSafety2bEdit, typeof(ZoneAreas), "SafetyZone2b");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, leftMinimalRoadLabel, leftMinimalRoadEdit, typeof(ZoneAreas), "LeftSideMinimalRoad");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, rightMinimalRoadLabel, rightMinimalRoadEdit, typeof(ZoneAreas), "RightSideMinimalRoad");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, requiredSafety3aLabel, requiredSafety3aEdit, typeof(ZoneAreas), "SafetyZone3a");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, requiredSafety3bLabel, requiredSafety3bEdit, typeof(ZoneAreas), "SafetyZone3b");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, SchematizationLabel, SchematizationValue, typeof(ZoneAreas), "SchematizationFactor");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, RemoldingLabel, RemoldingValue, typeof(ZoneAreas), "RemoldingFactor");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, XStartLabel, XStartEdit, typeof(ZoneAreas), "XStartDOV");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, YStartLabel, YStartEdit, typeof(ZoneAreas), "YStartDOV");
            BindSupport.BindTextValueAndUnit(
                Zone1And2Group, XStartSafeProfileLabel, XStartSafeProfileEdit, typeof(ZoneAreas), "XSafeProfileStart");
            // The generic overload takes the property as a lambda instead of a string name, but it
            // binds to the same container as the string-based calls above.
            BindSupport.BindTextValueAndUnit<ZoneAreas>(
                Zone1And2Group, SafetyZone1DOVLabel, SafetyZone1DOVEdit, x => x.SafetyZone1DOV);
            // radio buttons 
            BindSupport.Bind(Zone1And2Group, leftSideRadioButton, typeof(ZoneAreas), "Calculationside", StabilityCalculationSide.Left);
            // Both side radio buttons bind the same Calculationside property, each with a
            // different enum value. The overtopping pair below follows the same pattern with
            // StandardOvertopping.
            BindSupport.Bind(Zone1And2Group, rightSideRadioButton, typeof(ZoneAreas), "Calculationside", StabilityCalculationSide.Right);
            BindSupport.Bind(Zone1And2Group, unitRadioButton1, typeof(ZoneAreas), "StandardOvertopping", ZoneOvertoppingType.OvertoppingInlusive);
            BindSupport.Bind(Zone1And2Group, unitRadioButton2,typeof(ZoneAreas),"StandardOvertopping", ZoneOvertoppingType.OvertoppingExclusive);

            //Group DikesOnPeat
            DikesOnPeatGroup.Text = "DikesOnPeat";

            FormsSupport.RepairRightAnchoredControls(this);

            // DikesOnPeatGroup is passed in explicitly, next to the control itself.
            LocalizationSupport.RegisterAndTranslate(typeof(ZoneAreas), this, DikesOnPeatGroup);
            // Sizing runs after localization, so any text that localization changes is already in
            // place when the groups are measured.
            FormsSupport.AdjustSizeToContents(Zone1And2Group);
            FormsSupport.AdjustSizeToContents(Zone3Group);
            FormsSupport.AdjustSizeToContents(DikesOnPeatGroup);
            FormsSupport.AdjustSizeToContents(StabilityCalculationGroup);
            FormsSupport.AdjustSizeToContents(SafetyOvertoppingGroup);
            FormsSupport.AdjustSizeToContents(CalculationGroupControl);

            // Every published load reaches the handler, and the handler filters on the sender's
            // type.
            DataEventPublisher.OnLoaded += DataEventPublisher_OnLoaded;

        }


        // Event
        private void DataEventPublisher_OnLoaded(object sender, PublishEventArgs e)
        {
            // A sender that is not a StabilityModel is ignored, and the model stored earlier stays
            // in place.
            if(sender is StabilityModel)
            {
                stabilityModel = (sender as StabilityModel);
                BindtextEdits();
            }
        }


        private void BindtextEdits()
        {
            // If either the model or its SafetyZoneAreas is null, nothing is assigned and the
            // editors keep their current values.
            if (stabilityModel != null && stabilityModel.SafetyZoneAreas != null)
            {
                // The model goes first, for the control-level bindings. Its ZoneAreas then go to
                // Zone1And2Group, which holds every ZoneAreas binding, including the editors for
                // Zone3, the calculation factors and DikesOnPeat.
                BindSupport.Assign(this, stabilityModel);
                BindSupport.Assign(Zone1And2Group, stabilityModel.SafetyZoneAreas);
            }
        }

        // IPropertyControl

        string IPropertyControl.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        public object SelectedObject
        {
            get
            {
                // Nothing flows through SelectedObject: the getter returns null and the setter
                // discards its value. Data arrives only through the loaded event.
                return null;
            }
            set
            {
            }
        }


        public bool IsVisible
        {
            // This control always reports itself as visible.
            get { return true; }
        }

        public void OnLoadPropertyControl()
        {
            // Rebinds from the cached model. If no model has been loaded yet, this call does
            // nothing.
            BindtextEdits();

            // Sets the minimum width to 100. A height of 0 leaves the minimum height
            // unconstrained.
            this.MinimumSize = new Size(100, 0);
            dikeTableHeightEdit.Focus();
        }
    }
}
