/*
 * Shows the state of a stability calculation in a panel of labelled values. It takes its data from
 * publisher events and from the IPropertyControl calls. The constructor binds each value label to
 * a property name on a result type, grouped under a container control, and subscribes to the
 * publisher. The handlers and UpdateData store the current StabilityModel, SlidingModel and
 * running SlidingSimpleCurve in fields. UpdateUI then picks one of three layouts from those
 * fields: a curve that is still running, a finished model, or nothing at all. It assigns result
 * objects to the matching binding groups and uses MakeVisible to show only the groups that suit
 * the model option.
 */
using System;
using System.Windows.Forms;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Language;
using Quarovan.Standard.EventPublisher;
using Quarovan.Geotechnics;
using Quarovan.WTIStability;
using Quarovan.Standard.Forms;

namespace Quarovan.Stability.Forms
{
    public partial class SliceDialog : UserControl, IPropertyControl
    {
        /// <summary>
        /// Starts at -1 so the first off-thread progress report always differs by more than 0.01
        /// and gets marshalled. Only the off-thread path of DoProgress updates it.
        /// </summary>
        private double lastProgress = -1;
        /// <summary>
        /// Set once the running-curve layout has been applied, so repeated updates during the same
        /// run do nothing. The finished-model branch clears it, so the next run applies that layout
        /// again.
        /// </summary>
        private bool displayingRunningCurve = false;
        /// <summary>
        /// The last SlidingSimpleCurve the publisher reported. Its Running flag decides whether
        /// UpdateUI shows the live layout.
        /// </summary>
        private SlidingSimpleCurve slidingCurve;
        private SlidingModel slidingModel;
        private StabilityModel stability;

        public SliceDialog()
        {
            // Must run before any binding below, because every label and group passed to
            // BindSupport is created here.
            InitializeComponent();

            // This is also the value returned through IPropertyControl.Name.
            Name = "Stability";

            // Both events go to the same handler, so a change and an after-change notification
            // each trigger their own UI refresh.
            DataEventPublisher.OnChanged += OnPublisherChanged;
            DataEventPublisher.OnAfterChange += OnPublisherChanged;

            // BetaLabel is the first argument for both the Beta and the Failure binding. UpdateUI
            // passes the same control to Assign when it sets or clears the probabilistic result.
            BindSupport.BindTextValueAndUnit(BetaLabel, BetaLabel, BetaValue, typeof(ProbabilisticResult), "Beta");
            BindSupport.BindTextValueAndUnit(BetaLabel, FailureLabel, FailureValue, typeof(ProbabilisticResult), "Failure");

            // The circle values and all the moment values below are keyed on SlidingCurveGroup,
            // even though the moment labels sit inside ForcesGroup. A single Assign on
            // SlidingCurveGroup in UpdateUI therefore supplies both groups.
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, CircleCenterXLabel, CircleCenterXValue, typeof(SlidingCircle), "CircleCenterX");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, CircleCenterYLabel, CircleCenterYValue, typeof(SlidingCircle), "CircleCenterY");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, CircleRadiusLabel, CircleRadiusValue, typeof(SlidingCircle), "Radius");
            
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, DrivingMomentLabel, DrivingMomentValue, typeof(SlidingCircle), "DrivingMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, SoilMomentLabel, SoilMomentValue, typeof(SlidingCircle), "SoilMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, WaterMomentLabel, WaterMomentValue, typeof(SlidingCircle), "WaterMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, LoadMomentLabel, LoadMomentValue, typeof(SlidingCircle), "LoadMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, EndSectionMomentLabel, EndSectionMomentValue, typeof(SlidingCircle), "EndSectionMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, ResistingMomentUniteratedLabel, ReisitingMomentUniteratedValue, typeof(SlidingCircle), "ResistingMomentUniterated");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, HorizontalQuakeLabel, HorizontalQuakeValue, typeof(SlidingCircle), "HorizontalQuakeMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, TextileMomentLabel, TextileMomentValue, typeof(SlidingCircle), "TextileMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, ResistingLabel, ResistingMomentValue, typeof(SlidingCircle), "ResistingMoment");
            BindSupport.BindTextValueAndUnit(SlidingCurveGroup, NailMomentLabel, NailMomentValue, typeof(SlidingCircle), "NailMoment");

            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, ActiveCircleCenterXLabel, ActiveCircleCenterXValue, typeof(SlidingDualCircle), "ActiveCircleCenterX");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, ActiveCircleCenterYLabel, ActiveCircleCenterYValue, typeof(SlidingDualCircle), "ActiveCircleCenterY");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, ActiveCircleRadiusLabel, ActiveCircleRadiusValue, typeof(SlidingDualCircle), "ActiveRadius");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, PassiveCircleCenterXLabel, PassiveCircleCenterXValue, typeof(SlidingDualCircle), "PassiveCircleCenterX");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, PassiveCircleCenterYLabel, PassiveCircleCenterYValue, typeof(SlidingDualCircle), "PassiveCircleCenterY");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, PassiveCircleRadiusLabel, PassiveCircleRadiusValue, typeof(SlidingDualCircle), "PassiveRadius");


            // These force and moment labels sit in UpliftVanGroupForces but are keyed on
            // UpliftVanSlidingCurveGroupControl. They are filled by the same Assign as the
            // dual-circle geometry.
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, ActiveForce0Label, ActiveForce0Value, typeof(SlidingDualCircle), "ActiveForce0");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, PassiveForce0Label, PassiveForce0Value, typeof(SlidingDualCircle), "PassiveForce0");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, HorizontalForce0Label, HorizontalForce0Value, typeof(SlidingDualCircle), "HorizontalForce0");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, ActiveForceLabel, ActiveForceValue, typeof(SlidingDualCircle), "ActiveForce");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, PassiveForceLabel, PassiveForceValue, typeof(SlidingDualCircle), "PassiveForce");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, HorizontalForceLabel, HorizontalForceValue, typeof(SlidingDualCircle), "HorizontalForce");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, DrivingMomentActiveLabel, DrivingMomentActiveValue, typeof(SlidingDualCircle), "DrivingMomentActive");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, ResistingMomentActiveLabel, ResistingMomentActiveValue, typeof(SlidingDualCircle), "ResistingMomentActive");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, DrivingMomentPassiveLabel, DrivingMomentPassiveValue, typeof(SlidingDualCircle), "DrivingMomentPassive");
            BindSupport.BindTextValueAndUnit(UpliftVanSlidingCurveGroupControl, ResistingMomentPassiveLabel, ResistingMomentPassiveValue, typeof(SlidingDualCircle), "ResistingMomentPassive");

            BindSupport.BindTextValueAndUnit(HorizontalBalanceGroup, XLeftLabel, XLeftValue, typeof(SlidingHorizontalPlane), "XLeft");
            BindSupport.BindTextValueAndUnit(HorizontalBalanceGroup, XRightLabel, XRightValue, typeof(SlidingHorizontalPlane), "XRight");
            // The label named Tangent is bound to the plane's Z property.
            BindSupport.BindTextValueAndUnit(HorizontalBalanceGroup, TangentLabel, TangentValue, typeof(SlidingHorizontalPlane), "Z");
            // As with the other groups, the force labels from HorizontalBalanceForcesGroup are
            // keyed on HorizontalBalanceGroup.
            BindSupport.BindTextValueAndUnit(HorizontalBalanceGroup, LeftForceLabel, LeftForceValue, typeof(SlidingHorizontalPlane), "HorizontalForceLeft");
            BindSupport.BindTextValueAndUnit(HorizontalBalanceGroup, RightForceLabel, RightForceValue, typeof(SlidingHorizontalPlane), "HorizontalForceRight");
            BindSupport.BindTextValueAndUnit(HorizontalBalanceGroup, ResistingForceLabel, ResistingForceValue, typeof(SlidingHorizontalPlane), "ResistingForce");

            LocalizationSupport.RegisterAndTranslate(typeof(StabilityModel), this, StabilityGroup, SlidingCurveGroup, UpliftVanSlidingCurveGroupControl, UpliftVanGroupForces, HorizontalBalanceGroup, HorizontalBalanceForcesGroup);

            FormsSupport.RepairRightAnchoredControls(this);

            // Subscribed after all bindings exist. The load handler only stores models and does
            // not refresh the UI.
            DataEventPublisher.OnLoaded += new EventHandler<PublishEventArgs>(DataEventPublisher_OnLoaded);
        }

        /// <summary>
        /// Bound by name at the no-result branch of UpdateUI. When no minimum safety curve exists,
        /// StabilityValue shows the translated "NoResults" text.
        /// </summary>
        [TranslationAttribute("SafetyFactor")]
        public string NoResultFactor
        {
            get
            {
                return LocalizationManager.GetTranslatedText(this.GetType(), "NoResults");
            }
        }

        /// <summary>
        /// May be called from a worker thread. That path marshals back to the UI thread through a
        /// synchronous Invoke, and the UI-thread path writes the bar.
        /// </summary>
        public void DoProgress(double progress)
        {
            // Calls are throttled by change size. With lastProgress 0.50, a report of 0.505 is
            // dropped and a report of 0.52 is invoked and stored.
            if (InvokeRequired)
            {
                //Only start an new Delegate invoke if it is useful.
                if (Math.Abs(progress - lastProgress) > 0.01)
                {
                    lastProgress = progress;
                    Invoke(new ProgressDelegate(DoProgress),
                                               progress);
                }
            }
            else
            {
                // The bar holds a whole percentage, and it is written only when that value
                // changes. Convert.ToInt32 rounds half to even, so 0.456 gives 46 and 0.125 gives
                // 12.
                if (!StabilityProgressBar.EditValue.Equals(Convert.ToInt32(progress * 100)))
                {
                    StabilityProgressBar.EditValue = Convert.ToInt32(progress * 100);
                    // Visibility follows the raw progress value compared with 100. UpdateUI hides
                    // the bar again when it shows a finished model.
                    StabilityProgressBar.Visible = progress < 100;
                }
            }
        }

        /// <summary>
        /// Reads through slidingModel.CurrentZone without a null check. UpdateUI reads it only
        /// inside the branch where slidingModel is not null.
        /// </summary>
        private SlidingCurve MinimumSafetyCurve
        {
            get
            {
                return slidingModel.CurrentZone.MinimumSafetyCurve;
            }
        }

        /// <summary>
        /// Stores the loaded model. A StabilityModel replaces both fields, taking the sliding model
        /// from it, while a SlidingModel replaces only slidingModel.
        /// </summary>
        private void DataEventPublisher_OnLoaded(object sender, PublishEventArgs e)
        {
            if (sender is StabilityModel)
            {
                stability = (StabilityModel) sender;
                if (stability != null)
                {
                    slidingModel = stability.SlidingModel;
                }
                else
                {
                    slidingModel = null;
                }
            }
            else if (sender is SlidingModel)
            {
                slidingModel = (SlidingModel)sender;
            }
        }

        /// <summary>
        /// The three tests are separate ifs, not an else chain. Each match stores its sender, if it
        /// has one, and refreshes the UI.
        /// </summary>
        private void OnPublisherChanged(object aSender, PublishEventArgs aResult)
        {
            if (aSender is SlidingSimpleCurve)
            {
                slidingCurve = (SlidingSimpleCurve)aSender;
                UpdateUI();
            }
            if (aSender is SlidingModel)
            {
                slidingModel = (SlidingModel)aSender;
                UpdateUI();
            }
            // This matches only when the sender is the Slice Type object itself, not a Slice
            // instance.
            if (aSender.Equals(typeof(Slice)))
            {
                UpdateUI();
            }
        }

        /// <summary>
        /// The running curve is checked first, so it takes precedence over any stored model. While
        /// the curve keeps running and the flag is set, no branch runs and the display is left as
        /// it is.
        /// </summary>
        private void UpdateUI()
        {
            if (slidingCurve != null && slidingCurve.Running)
            {
                if (!displayingRunningCurve)
                {
                    displayingRunningCurve = true;

                    if (!StabilityGroup.Visible)
                    {
                        StabilityGroup.Visible = true ;
                        // Groups are docked to the top, and the control at the back of the z-order
                        // is docked first. Sending the stability group back therefore places it at
                        // the top of the panel.
                        StabilityGroup.SendToBack();
                    }
                    BindSupport.BindTextValueAndUnit(this, StabilityLabel, StabilityValue, typeof(SlidingSimpleCurve), "SafetyFactor");
                    // Assigns the running curve to the group keyed on this control, so its live
                    // safety factor fills StabilityValue.
                    BindSupport.Assign(this, slidingCurve);
                    // Clears the probabilistic labels so Beta and Failure from an earlier result
                    // are not shown during a run.
                    BindSupport.Assign(BetaLabel, null);
                    //Hide all, otherwise its a big mess!
                    SlidingCurveGroup.Visible = false;
                    UpliftVanSlidingCurveGroupControl.Visible = false;
                    ForcesGroup.Visible = false;
                    UpliftVanGroupForces.Visible = false;
                    HorizontalBalanceGroup.Visible = false;
                    HorizontalBalanceForcesGroup.Visible = false;
                    ViewGroupControl.Visible = false;
                    
                    return;
                }
            } else if (slidingModel != null)
            {
                // Clearing the flag here lets the next running curve switch the layout back to the
                // live view.
                displayingRunningCurve = false;

                if (!StabilityGroup.Visible)
                {
                    StabilityGroup.Visible = true;
                    StabilityGroup.SendToBack();
                }
                if (MinimumSafetyCurve != null)
                {
                    BindSupport.BindTextValueAndUnit(this, StabilityLabel, StabilityValue, typeof(SlidingCurve), "SafetyFactor");
                    BindSupport.Assign(this, MinimumSafetyCurve);
                }
                else
                {
                    // With no minimum curve, the stability binding is pointed at this control's
                    // own NoResultFactor property. The control then assigns itself as the source.
                    BindSupport.BindTextValueAndUnit(this, StabilityLabel, StabilityValue, this.GetType(), "NoResultFactor");
                    BindSupport.Assign(this, this);
                }

                // Without a StabilityModel the mode is unknown, so only the safety factor is shown
                // and the other groups keep their current visibility.
                if (stability == null) return;

                // Beta and Failure are filled only for a reliability run with at least one
                // probabilistic result. The first result in the list is the one used.
                if (stability.IsReliability && slidingModel.ProbabilisticResults != null && slidingModel.ProbabilisticResults.Count > 0)
                {
                    BindSupport.Assign(BetaLabel, slidingModel.ProbabilisticResults[0]);
                }
                else
                {
                    BindSupport.Assign(BetaLabel, null);
                }

                ViewGroupControl.Visible = true;

                StabilityProgressBar.Visible = false;

                // With no safety zones there is no curve to detail. The view link stays visible,
                // but the detail groups keep their current state.
                if (slidingModel.SafetyZones.Count == 0) return;

                // The model option selects which groups to show. In each case the type test reads
                // the first safety zone, while the curve that gets bound comes from CurrentZone.
                if ((stability.ModelOption == ModelOptions.Uplift || stability.ModelOption == ModelOptions.PipingModel))
                {
                    MakeVisible(SlidingCurveGroup, ForcesGroup);
                    if (slidingModel.SafetyZones[0].MinimumSafetyCurve is SlidingCircle)
                    {
                        BindSupport.Assign(SlidingCurveGroup, MinimumSafetyCurve);
                    }
                } else if (stability.ModelOption == ModelOptions.UpliftVan || stability.ModelOption == ModelOptions.UpliftVanPiping)
                {
                    // For the rigid calculation every detail group is hidden, and the safety
                    // factor and view link remain.
                    if (stability.CalculationModel == CalculationModel.UpliftVanRigid) {
                        MakeVisible();
                    }
                    else if (stability.ModelOption == ModelOptions.UpliftVanPiping) {
                        // For the piping variant only the dual-circle geometry is shown; the
                        // forces group stays hidden.
                        MakeVisible(UpliftVanSlidingCurveGroupControl);
                    } else {
                        MakeVisible(UpliftVanSlidingCurveGroupControl, UpliftVanGroupForces);
                    }
                    if (slidingModel.SafetyZones[0].MinimumSafetyCurve is SlidingDualCircle)
                    {
                        BindSupport.Assign(UpliftVanSlidingCurveGroupControl, MinimumSafetyCurve);
                    }
                } else if (stability.ModelOption == ModelOptions.HorizontalBalance)
                {
                    MakeVisible(HorizontalBalanceGroup, HorizontalBalanceForcesGroup);
                    if (slidingModel.SafetyZones[0].MinimumSafetyCurve is SlidingHorizontalPlane)
                    {
                        BindSupport.Assign(HorizontalBalanceGroup, MinimumSafetyCurve);
                    }
                } else
                {
                    MakeVisible();
                }
            }
            else
            {
                // Neither a running curve nor a model is available, so the panel hides the
                // stability group and the groups listed below.
                StabilityGroup.Visible = false;
                SlidingCurveGroup.Visible = false;
                ForcesGroup.Visible = false;
                UpliftVanGroupForces.Visible = false;
                ViewGroupControl.Visible = false;
                UpliftVanSlidingCurveGroupControl.Visible = false;
            }
        }

        /// <summary>
        /// Shows exactly the given groups out of the seven listed and hides the rest, except
        /// ViewGroupControl, which is never hidden here. An empty call hides the other six. Controls
        /// outside the list are ignored.
        /// All hides are done before any show.
        /// </summary>
        private void MakeVisible(params Control[] controls)
        {
            // The panel's seven toggleable groups; anything passed in that is not one of these has
            // no effect.
            var allControls = new Control[] { ForcesGroup, SlidingCurveGroup, HorizontalBalanceGroup, HorizontalBalanceForcesGroup, UpliftVanSlidingCurveGroupControl, UpliftVanGroupForces, ViewGroupControl };
            foreach(var c in allControls)
            {
                bool found = false;
                foreach(var ctrl in controls) {
                    if (ctrl == c)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found && c != ViewGroupControl)
                {
                    c.Visible = false;
                }
            }

            foreach (var c in allControls)
            {
                bool found = false;
                foreach (var ctrl in controls)
                {
                    if (ctrl == c)
                    {
                        found = true;
                        break;
                    }
                }
                // ViewGroupControl is skipped by the hide pass but not by this one. Listing it in
                // a call still makes it visible.
                if (found)
                {
                    c.Visible = true;
                }
            }
        }

        private void tableLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the Slice type rather than an instance, asking the publisher to open the
            // slice data.
            DataEventPublisher.OpenRequest(typeof(Slice));
        }

        #region IPropertyControl implementation
        string IPropertyControl.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// The getter returns this control. The setter ignores the value it is given and only
        /// refreshes from the stored fields.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return this;
            }
            set 
            {
                UpdateUI();
            }
        }

        public bool IsVisible
        {
            get
            {
                return true;
            }
        }

        public void RefreshControl()
        {
            UpdateUI();
        }

        public void RefreshObject(object changedObject, bool isSelected)
        {

        }

        public void FocusData(object data)
        {
        }

        public bool IsValidObject(object identifierObject, object changedObject)
        {
            return true;
        }

        public void OnLoadPropertyControl() { }

        /// <summary>
        /// Returns at the first recognised model, so each call sets at most one field. For
        /// UpdateData(stabilityModel, slidingModel) only stability is set. Unlike the load handler,
        /// it does not take the sliding model from the StabilityModel, and it does not call
        /// UpdateUI.
        /// </summary>
        public void UpdateData(params object[] models)
        {
            foreach (var model in models)
            {
                if (model is StabilityModel)
                {
                    stability =  model as StabilityModel;
                    return;
                }
                if (model is SlidingModel)
                {
                    slidingModel = model as SlidingModel;
                    return;
                }
            }
        }
        #endregion
    }
}
