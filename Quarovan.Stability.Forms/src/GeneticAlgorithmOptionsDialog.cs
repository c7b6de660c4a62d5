/*
 * Builds a DevExpress property panel for genetic algorithm settings and binds it to one options
 * object. InitializeComponent creates four groups of label and spin-edit pairs from the class's
 * resources, and CreateSpinButton builds each edit's spin button from resource entries named after
 * that edit. The constructor then ties each pair to an options property through
 * BindTextValueAndUnit. Setting SelectedObject picks the options instance and hands it to Assign,
 * and IsVisible reports whether an instance is bound.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// Property panel that edits one GeneticAlgorithmOptions instance, given directly or through a
    /// dike location's model.
    /// </summary>
    public class GeneticAlgorithmOptionsDialog : UserControl, IPropertyControl
    {
        /// <summary>
        /// Holds the options that were resolved, not the object given to SelectedObject; it is null
        /// until SelectedObject is set or when the value was not a supported type.
        /// </summary>
        private Mathematics.GeneticAlgorithmOptions geneticAlgorithmOptions;

        private IContainer components;
        private GroupControl groupControl1;
        private GroupControl groupControl2;
        private LabelControl GenerationCountLabel;
        private SpinEdit GenerationCountEdit;
        private LabelControl PopulationCountLabel;
        private SpinEdit PopulationCountEdit;
        private LabelControl CrossOverScatterFractionLabel;
        private SpinEdit CrossOverScatterFractionEdit;
        private LabelControl CrossOverDoublePointFractionLabel;
        private SpinEdit CrossOverDoublePointFractionEdit;
        private LabelControl CrossOverSinglePointFractionLabel;
        private SpinEdit CrossOverSinglePointFractionEdit;
        private GroupControl groupControl3;
        private LabelControl MutationInverseFractionLabel;
        private SpinEdit MutationInverseFractionEdit;
        private LabelControl MutationJumpFractionLabel;
        private SpinEdit MutationJumpFractionEdit;
        private LabelControl EliteCountLabel;
        private SpinEdit EliteCountEdit;
        private LabelControl MutationCreepReductionLabel;
        private SpinEdit MutationCreepReductionEdit;
        private LabelControl MutationRateLabel;
        private SpinEdit MutationRateEdit;
        private GroupControl SeedGroupControl;
        private LabelControl SeedLabel;
        private SpinEdit SeedEdit;
        private LabelControl MutationCreepFractionLabel;
        private SpinEdit MutationCreepFractionEdit;

        public GeneticAlgorithmOptionsDialog()
        {
            // Must run before the bindings below, which read the label and spin edit fields it
            // creates.
            InitializeComponent();

            // Tag and the interface Name get the same caption, and because IPropertyControl.Name
            // forwards to Control.Name, this replaces the "GeneticAlgorithmOptionsDialog" name
            // that InitializeComponent set.
            Tag = "Genetic algorithm";
            ((IPropertyControl)this).Name = "Genetic algorithm";

            // Bindings are declared against the options type, not an instance; SelectedObject
            // supplies the instance later through Assign.
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(PopulationCountLabel, PopulationCountEdit, p => p.PopulationCount);
            // These three count bindings target the only edits that InitializeComponent sets to
            // IsFloatValue false with a resource edit mask, so they accept whole numbers only.
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(GenerationCountLabel, GenerationCountEdit, p => p.GenerationCount);
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(EliteCountLabel, EliteCountEdit, p => p.EliteCount);

            // The crossover fraction edits all sit in groupControl1; each binding pairs a label
            // and edit from the same group with one property.
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(CrossOverScatterFractionLabel, CrossOverScatterFractionEdit, p => p.CrossOverScatterFraction);
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(CrossOverSinglePointFractionLabel, CrossOverSinglePointFractionEdit, p => p.CrossOverSinglePointFraction);
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(CrossOverDoublePointFractionLabel, CrossOverDoublePointFractionEdit, p => p.CrossOverDoublePointFraction);
            
            // The mutation settings come next; all five edits are children of groupControl3.
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(MutationRateLabel, MutationRateEdit, p => p.MutationRate);
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(MutationJumpFractionLabel, MutationJumpFractionEdit, p => p.MutationJumpFraction);
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(MutationInverseFractionLabel, MutationInverseFractionEdit, p => p.MutationInverseFraction);
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(MutationCreepFractionLabel, MutationCreepFractionEdit, p => p.MutationCreepFraction);
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(MutationCreepReductionLabel, MutationCreepReductionEdit, p => p.MutationCreepReduction);

            // SeedEdit sits alone in SeedGroupControl and, unlike the count edits, is not made
            // integer-only in InitializeComponent.
            this.BindTextValueAndUnit<Mathematics.GeneticAlgorithmOptions>(SeedLabel, SeedEdit, p => p.Seed);

            // Runs last, after InitializeComponent has applied the resource layouts and every
            // control exists.
            FormsSupport.RepairRightAnchoredControls(this);
        }

        /// <summary>
        /// The getter returns the resolved options and not the value that was set. For example,
        /// after a StabilityDikeLocationInfo is set, reading back gives its model's
        /// GeneticAlgorithmOptions, and after an unsupported value it gives null.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return geneticAlgorithmOptions;
            }
            set
            {
                // Cases are checked in order, so a GeneticAlgorithmOptions value is stored as it
                // is and a location info is unwrapped to its model's options.
                if (value is Mathematics.GeneticAlgorithmOptions)
                {
                    geneticAlgorithmOptions = (Mathematics.GeneticAlgorithmOptions) value;
                }
                else if (value is StabilityDikeLocationInfo)
                {
                    // Binds to the options held by the location's StabilityModel, which must be
                    // non-null here.
                    geneticAlgorithmOptions = ((StabilityDikeLocationInfo) value).StabilityModel.GeneticAlgorithmOptions;
                }
                else
                {
                    // Any other type, including null, clears the binding, and IsVisible then
                    // reports false.
                    geneticAlgorithmOptions = null;
                }
                // Called on every set, also when no options were resolved.
                this.Assign(geneticAlgorithmOptions);
            }
        }

        /// <summary>
        /// Tracks the field directly, so it changes every time SelectedObject is set, from true for
        /// a supported value to false for anything else.
        /// </summary>
        public bool IsVisible
        {
            get { return geneticAlgorithmOptions != null; }
        }

        /// <summary>
        /// Forwards to Control.Name, so a name set through the interface renames the control
        /// itself.
        /// </summary>
        string IPropertyControl.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and this
            // branch is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every spin edit in InitializeComponent shares this helper. It gets the edit's name, used
        /// as the resource key prefix, and its own new SerializableAppearanceObject, which is
        /// passed to the button and not loaded from resources.
        /// </summary>
        private static EditorButton CreateSpinButton(ComponentResourceManager resources, string editName, AppearanceObject appearance)
        {
            // The button's constructor arguments are stored as resources under this key plus
            // suffixes 1 to 11. Renaming an edit without renaming its resources breaks the lookup,
            // and a missing int or bool entry throws when unboxed.
            string key = editName + ".Properties.Buttons";
            // Only the shortcut, fixed to Keys.None, and the appearance come from code; every
            // other argument is read from resources in the constructor's parameter order, so
            // reordering the suffixes changes which value lands in which parameter.
            return new EditorButton(
                (ButtonPredefines) resources.GetObject(key),
                resources.GetString(key + "1"),
                (int) resources.GetObject(key + "2"),
                (bool) resources.GetObject(key + "3"),
                (bool) resources.GetObject(key + "4"),
                (bool) resources.GetObject(key + "5"),
                (ImageLocation) resources.GetObject(key + "6"),
                (Image) resources.GetObject(key + "7"),
                new KeyShortcut(Keys.None),
                appearance,
                resources.GetString(key + "8"),
                resources.GetObject(key + "9"),
                (SuperToolTip) resources.GetObject(key + "10"),
                (bool) resources.GetObject(key + "11"));
        }

        /// <summary>
        /// Only the population, generation and elite count editors are made integer-only, with edit
        /// masks from resources.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(GeneticAlgorithmOptionsDialog));
            var crossOverDoublePointAppearance = new SerializableAppearanceObject();
            var crossOverSinglePointAppearance = new SerializableAppearanceObject();
            var crossOverScatterAppearance = new SerializableAppearanceObject();
            var generationCountAppearance = new SerializableAppearanceObject();
            var populationCountAppearance = new SerializableAppearanceObject();
            var mutationInverseAppearance = new SerializableAppearanceObject();
            var mutationJumpAppearance = new SerializableAppearanceObject();
            var seedAppearance = new SerializableAppearanceObject();
            var eliteCountAppearance = new SerializableAppearanceObject();
            var mutationRateAppearance = new SerializableAppearanceObject();
            var mutationCreepReductionAppearance = new SerializableAppearanceObject();
            var mutationCreepFractionAppearance = new SerializableAppearanceObject();
            this.groupControl1 = new GroupControl();
            this.CrossOverDoublePointFractionLabel = new LabelControl();
            this.CrossOverDoublePointFractionEdit = new SpinEdit();
            this.CrossOverSinglePointFractionLabel = new LabelControl();
            this.CrossOverSinglePointFractionEdit = new SpinEdit();
            this.CrossOverScatterFractionLabel = new LabelControl();
            this.CrossOverScatterFractionEdit = new SpinEdit();
            this.groupControl2 = new GroupControl();
            this.GenerationCountLabel = new LabelControl();
            this.GenerationCountEdit = new SpinEdit();
            this.PopulationCountLabel = new LabelControl();
            this.PopulationCountEdit = new SpinEdit();
            this.groupControl3 = new GroupControl();
            this.MutationInverseFractionLabel = new LabelControl();
            this.MutationInverseFractionEdit = new SpinEdit();
            this.MutationJumpFractionLabel = new LabelControl();
            this.MutationJumpFractionEdit = new SpinEdit();
            this.SeedGroupControl = new GroupControl();
            this.SeedLabel = new LabelControl();
            this.SeedEdit = new SpinEdit();
            this.EliteCountLabel = new LabelControl();
            this.EliteCountEdit = new SpinEdit();
            this.MutationRateLabel = new LabelControl();
            this.MutationRateEdit = new SpinEdit();
            this.MutationCreepReductionLabel = new LabelControl();
            this.MutationCreepReductionEdit = new SpinEdit();
            this.MutationCreepFractionLabel = new LabelControl();
            this.MutationCreepFractionEdit = new SpinEdit();
            ((ISupportInitialize) this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize) this.CrossOverDoublePointFractionEdit.Properties).BeginInit();
            ((ISupportInitialize) this.CrossOverSinglePointFractionEdit.Properties).BeginInit();
            ((ISupportInitialize) this.CrossOverScatterFractionEdit.Properties).BeginInit();
            ((ISupportInitialize) this.groupControl2).BeginInit();
            this.groupControl2.SuspendLayout();
            ((ISupportInitialize) this.GenerationCountEdit.Properties).BeginInit();
            ((ISupportInitialize) this.PopulationCountEdit.Properties).BeginInit();
            ((ISupportInitialize) this.groupControl3).BeginInit();
            this.groupControl3.SuspendLayout();
            ((ISupportInitialize) this.MutationInverseFractionEdit.Properties).BeginInit();
            ((ISupportInitialize) this.MutationJumpFractionEdit.Properties).BeginInit();
            ((ISupportInitialize) this.SeedGroupControl).BeginInit();
            this.SeedGroupControl.SuspendLayout();
            ((ISupportInitialize) this.SeedEdit.Properties).BeginInit();
            ((ISupportInitialize) this.EliteCountEdit.Properties).BeginInit();
            ((ISupportInitialize) this.MutationRateEdit.Properties).BeginInit();
            ((ISupportInitialize) this.MutationCreepReductionEdit.Properties).BeginInit();
            ((ISupportInitialize) this.MutationCreepFractionEdit.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.CrossOverDoublePointFractionLabel);
            this.groupControl1.Controls.Add(this.CrossOverDoublePointFractionEdit);
            this.groupControl1.Controls.Add(this.CrossOverSinglePointFractionLabel);
            this.groupControl1.Controls.Add(this.CrossOverSinglePointFractionEdit);
            this.groupControl1.Controls.Add(this.CrossOverScatterFractionLabel);
            this.groupControl1.Controls.Add(this.CrossOverScatterFractionEdit);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // CrossOverDoublePointFractionLabel
            // 
            resources.ApplyResources(this.CrossOverDoublePointFractionLabel, "CrossOverDoublePointFractionLabel");
            this.CrossOverDoublePointFractionLabel.Name = "CrossOverDoublePointFractionLabel";
            // 
            // CrossOverDoublePointFractionEdit
            // 
            resources.ApplyResources(this.CrossOverDoublePointFractionEdit, "CrossOverDoublePointFractionEdit");
            this.CrossOverDoublePointFractionEdit.Name = "CrossOverDoublePointFractionEdit";
            this.CrossOverDoublePointFractionEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "CrossOverDoublePointFractionEdit", crossOverDoublePointAppearance)
            });
            // 
            // CrossOverSinglePointFractionLabel
            // 
            resources.ApplyResources(this.CrossOverSinglePointFractionLabel, "CrossOverSinglePointFractionLabel");
            this.CrossOverSinglePointFractionLabel.Name = "CrossOverSinglePointFractionLabel";
            // 
            // CrossOverSinglePointFractionEdit
            // 
            resources.ApplyResources(this.CrossOverSinglePointFractionEdit, "CrossOverSinglePointFractionEdit");
            this.CrossOverSinglePointFractionEdit.Name = "CrossOverSinglePointFractionEdit";
            this.CrossOverSinglePointFractionEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "CrossOverSinglePointFractionEdit", crossOverSinglePointAppearance)
            });
            // 
            // CrossOverScatterFractionLabel
            // 
            resources.ApplyResources(this.CrossOverScatterFractionLabel, "CrossOverScatterFractionLabel");
            this.CrossOverScatterFractionLabel.Name = "CrossOverScatterFractionLabel";
            // 
            // CrossOverScatterFractionEdit
            // 
            resources.ApplyResources(this.CrossOverScatterFractionEdit, "CrossOverScatterFractionEdit");
            this.CrossOverScatterFractionEdit.Name = "CrossOverScatterFractionEdit";
            this.CrossOverScatterFractionEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "CrossOverScatterFractionEdit", crossOverScatterAppearance)
            });
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.EliteCountLabel);
            this.groupControl2.Controls.Add(this.EliteCountEdit);
            this.groupControl2.Controls.Add(this.GenerationCountLabel);
            this.groupControl2.Controls.Add(this.GenerationCountEdit);
            this.groupControl2.Controls.Add(this.PopulationCountLabel);
            this.groupControl2.Controls.Add(this.PopulationCountEdit);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // GenerationCountLabel
            // 
            resources.ApplyResources(this.GenerationCountLabel, "GenerationCountLabel");
            this.GenerationCountLabel.Name = "GenerationCountLabel";
            // 
            // GenerationCountEdit
            // 
            resources.ApplyResources(this.GenerationCountEdit, "GenerationCountEdit");
            this.GenerationCountEdit.Name = "GenerationCountEdit";
            this.GenerationCountEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "GenerationCountEdit", generationCountAppearance)
            });
            this.GenerationCountEdit.Properties.IsFloatValue = false;
            this.GenerationCountEdit.Properties.Mask.EditMask = resources.GetString("GenerationCountEdit.Properties.Mask.EditMask");
            // 
            // PopulationCountLabel
            // 
            resources.ApplyResources(this.PopulationCountLabel, "PopulationCountLabel");
            this.PopulationCountLabel.Name = "PopulationCountLabel";
            // 
            // PopulationCountEdit
            // 
            resources.ApplyResources(this.PopulationCountEdit, "PopulationCountEdit");
            this.PopulationCountEdit.Name = "PopulationCountEdit";
            this.PopulationCountEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "PopulationCountEdit", populationCountAppearance)
            });
            this.PopulationCountEdit.Properties.IsFloatValue = false;
            this.PopulationCountEdit.Properties.Mask.EditMask = resources.GetString("PopulationCountEdit.Properties.Mask.EditMask");
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.MutationCreepFractionLabel);
            this.groupControl3.Controls.Add(this.MutationCreepFractionEdit);
            this.groupControl3.Controls.Add(this.MutationCreepReductionLabel);
            this.groupControl3.Controls.Add(this.MutationCreepReductionEdit);
            this.groupControl3.Controls.Add(this.MutationRateLabel);
            this.groupControl3.Controls.Add(this.MutationRateEdit);
            this.groupControl3.Controls.Add(this.MutationInverseFractionLabel);
            this.groupControl3.Controls.Add(this.MutationInverseFractionEdit);
            this.groupControl3.Controls.Add(this.MutationJumpFractionLabel);
            this.groupControl3.Controls.Add(this.MutationJumpFractionEdit);
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Name = "groupControl3";
            // 
            // MutationInverseFractionLabel
            // 
            resources.ApplyResources(this.MutationInverseFractionLabel, "MutationInverseFractionLabel");
            this.MutationInverseFractionLabel.Name = "MutationInverseFractionLabel";
            // 
            // MutationInverseFractionEdit
            // 
            resources.ApplyResources(this.MutationInverseFractionEdit, "MutationInverseFractionEdit");
            this.MutationInverseFractionEdit.Name = "MutationInverseFractionEdit";
            this.MutationInverseFractionEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "MutationInverseFractionEdit", mutationInverseAppearance)
            });
            // 
            // MutationJumpFractionLabel
            // 
            resources.ApplyResources(this.MutationJumpFractionLabel, "MutationJumpFractionLabel");
            this.MutationJumpFractionLabel.Name = "MutationJumpFractionLabel";
            // 
            // MutationJumpFractionEdit
            // 
            resources.ApplyResources(this.MutationJumpFractionEdit, "MutationJumpFractionEdit");
            this.MutationJumpFractionEdit.Name = "MutationJumpFractionEdit";
            this.MutationJumpFractionEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "MutationJumpFractionEdit", mutationJumpAppearance)
            });
            // 
            // SeedGroupControl
            // 
            this.SeedGroupControl.Controls.Add(this.SeedLabel);
            this.SeedGroupControl.Controls.Add(this.SeedEdit);
            resources.ApplyResources(this.SeedGroupControl, "SeedGroupControl");
            this.SeedGroupControl.Name = "SeedGroupControl";
            // 
            // SeedLabel
            // 
            resources.ApplyResources(this.SeedLabel, "SeedLabel");
            this.SeedLabel.Name = "SeedLabel";
            // 
            // SeedEdit
            // 
            resources.ApplyResources(this.SeedEdit, "SeedEdit");
            this.SeedEdit.Name = "SeedEdit";
            this.SeedEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "SeedEdit", seedAppearance)
            });
            // 
            // EliteCountLabel
            // 
            resources.ApplyResources(this.EliteCountLabel, "EliteCountLabel");
            this.EliteCountLabel.Name = "EliteCountLabel";
            // 
            // EliteCountEdit
            // 
            resources.ApplyResources(this.EliteCountEdit, "EliteCountEdit");
            this.EliteCountEdit.Name = "EliteCountEdit";
            this.EliteCountEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "EliteCountEdit", eliteCountAppearance)
            });
            this.EliteCountEdit.Properties.IsFloatValue = false;
            this.EliteCountEdit.Properties.Mask.EditMask = resources.GetString("EliteCountEdit.Properties.Mask.EditMask");
            // 
            // MutationRateLabel
            // 
            resources.ApplyResources(this.MutationRateLabel, "MutationRateLabel");
            this.MutationRateLabel.Name = "MutationRateLabel";
            // 
            // MutationRateEdit
            // 
            resources.ApplyResources(this.MutationRateEdit, "MutationRateEdit");
            this.MutationRateEdit.Name = "MutationRateEdit";
            this.MutationRateEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "MutationRateEdit", mutationRateAppearance)
            });
            // 
            // MutationCreepReductionLabel
            // 
            resources.ApplyResources(this.MutationCreepReductionLabel, "MutationCreepReductionLabel");
            this.MutationCreepReductionLabel.Name = "MutationCreepReductionLabel";
            // 
            // MutationCreepReductionEdit
            // 
            resources.ApplyResources(this.MutationCreepReductionEdit, "MutationCreepReductionEdit");
            this.MutationCreepReductionEdit.Name = "MutationCreepReductionEdit";
            this.MutationCreepReductionEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "MutationCreepReductionEdit", mutationCreepReductionAppearance)
            });
            // 
            // MutationCreepFractionLabel
            // 
            resources.ApplyResources(this.MutationCreepFractionLabel, "MutationCreepFractionLabel");
            this.MutationCreepFractionLabel.Name = "MutationCreepFractionLabel";
            // 
            // MutationCreepFractionEdit
            // 
            resources.ApplyResources(this.MutationCreepFractionEdit, "MutationCreepFractionEdit");
            this.MutationCreepFractionEdit.Name = "MutationCreepFractionEdit";
            this.MutationCreepFractionEdit.Properties.Buttons.AddRange(new[]
            {
                CreateSpinButton(resources, "MutationCreepFractionEdit", mutationCreepFractionAppearance)
            });
            // 
            // GeneticAlgorithmOptionsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.SeedGroupControl);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControl2);
            this.Name = "GeneticAlgorithmOptionsDialog";
            ((ISupportInitialize) this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((ISupportInitialize) this.CrossOverDoublePointFractionEdit.Properties).EndInit();
            ((ISupportInitialize) this.CrossOverSinglePointFractionEdit.Properties).EndInit();
            ((ISupportInitialize) this.CrossOverScatterFractionEdit.Properties).EndInit();
            ((ISupportInitialize) this.groupControl2).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((ISupportInitialize) this.GenerationCountEdit.Properties).EndInit();
            ((ISupportInitialize) this.PopulationCountEdit.Properties).EndInit();
            ((ISupportInitialize) this.groupControl3).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((ISupportInitialize) this.MutationInverseFractionEdit.Properties).EndInit();
            ((ISupportInitialize) this.MutationJumpFractionEdit.Properties).EndInit();
            ((ISupportInitialize) this.SeedGroupControl).EndInit();
            this.SeedGroupControl.ResumeLayout(false);
            this.SeedGroupControl.PerformLayout();
            ((ISupportInitialize) this.SeedEdit.Properties).EndInit();
            ((ISupportInitialize) this.EliteCountEdit.Properties).EndInit();
            ((ISupportInitialize) this.MutationRateEdit.Properties).EndInit();
            ((ISupportInitialize) this.MutationCreepReductionEdit.Properties).EndInit();
            ((ISupportInitialize) this.MutationCreepFractionEdit.Properties).EndInit();
            this.ResumeLayout(false);
        }
    }
}
