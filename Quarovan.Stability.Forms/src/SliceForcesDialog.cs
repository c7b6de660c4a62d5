/*
 * Shows the computed values of one slice of a sliding curve, as label pairs for coordinates,
 * strength, weight, loads, pore pressures and stresses, with a drawing of the slice in
 * SliceControl. The constructor binds each label pair to a Slice property by name and subscribes
 * to DataEventPublisher. A slice arrives either through SelectedObject or through a published
 * event that carries an index into the curve of the slice shown last. UpdateUI refreshes the
 * labels only when the slice reference differs from lastSlice. A SlidingModel change clears
 * lastSlice so the next refresh rebinds, and Dispose removes the subscription again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Language;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
  /// <summary>
  /// Summary description for SliceForcesDialog.
  /// </summary>
  public class SliceForcesDialog : UserControl, IPropertyControl
  {
    /// <summary>
    /// Zero based selected slice index in collection, -1 = none.
    /// </summary>
    int selectedSliceIndex = -1;

    /// <summary>
    /// Selected slice.
    /// </summary>
    Slice lastSlice;

    /// <summary>
    /// Currently selected slice.
    /// </summary>
    private Slice slice;

    /// <summary>
    /// SlidingCurve of the selected slice.
    /// </summary>
    private SlidingCurve slidingCurve;

    #region Designer

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private GroupControl SliceGroup;
    private GroupControl ViewGroupControl;
    private LinkLabel tableLink;
    private SliceControl SliceControl;
    private Panel PropertiesPanel;
    /// <summary>
    /// The constructor joins each ...Label and ...Value pair to one Slice property; the texts set
    /// here are placeholders until Assign fills them.
    /// </summary>
    private LabelControl YValue;
    private LabelControl YLabel;
    private LabelControl XValue;
    private LabelControl XLabel;
    private LabelControl PhiValue;
    private LabelControl PhiLabel;
    private LabelControl CohesionValue;
    private LabelControl CohesionLabel;
    private LabelControl ShearStressValue;
    private LabelControl ShearStressLabel;
    private LabelControl WeightValue;
    private LabelControl WeightLabel;
    private LabelControl TotalPorePressureValue;
    private LabelControl TotalPorePressureLabel;
    private LabelControl EffectiveStressValue;
    private LabelControl EffectiveStressLabel;
    private LabelControl HydrostaticPorePressureValue;
    private LabelControl HydrostaticPorePressureLabel;
    private LabelControl PiezometricPorePressureValue;
    private LabelControl PiezometricPorePressureLabel;
    private LabelControl DegreeOfConsolidationPorePressureValue;
    private LabelControl DegreeOfConsolidationPorePressureLabel;
    private LabelControl TotalStressValue;
    private LabelControl TotalStressLabel;
    private LabelControl ExternalLoadValue;
    private LabelControl ExternalLoadLabel;
    private LabelControl NormalStressValue;
    private LabelControl NormalStressLabel;
  
    #endregion

    #region Constructor

    /// <summary>
    /// Default constructor for the <see cref="SliceForcesDialog"/> class.
    /// </summary>
    public SliceForcesDialog()
    {
      // This must come first, because the binding calls below pass the label fields it creates,
      // and those fields are null before it runs.
      InitializeComponent();

      // The X row shows XCenter and the Y row shows ZCenterBottom, so the label names do not match
      // the property names.
      this.BindTextValueAndUnit(XLabel, XValue, typeof(Slice), "XCenter");
      this.BindTextValueAndUnit(YLabel, YValue, typeof(Slice), "ZCenterBottom");

      this.BindTextValueAndUnit(PhiLabel, PhiValue, typeof(Slice), "Phi");
      this.BindTextValueAndUnit(CohesionLabel, CohesionValue, typeof(Slice), "Cohesion");
      this.BindTextValueAndUnit(WeightLabel, WeightValue, typeof(Slice), "Weight");
      this.BindTextValueAndUnit(TotalPorePressureLabel, TotalPorePressureValue, typeof(Slice), "TotalPorePressure");
      this.BindTextValueAndUnit(EffectiveStressLabel, EffectiveStressValue, typeof(Slice), "EffectiveStress");
      this.BindTextValueAndUnit(HydrostaticPorePressureLabel, HydrostaticPorePressureValue, typeof(Slice), "HydrostaticPorePressure");
      this.BindTextValueAndUnit(PiezometricPorePressureLabel, PiezometricPorePressureValue, typeof(Slice), "PiezometricPorePressure");
      // The property name string must match the Slice member exactly, including its lower case
      // "of".
      this.BindTextValueAndUnit(DegreeOfConsolidationPorePressureLabel, DegreeOfConsolidationPorePressureValue, typeof(Slice), "DegreeofConsolidationPorePressure");
      this.BindTextValueAndUnit(TotalStressLabel, TotalStressValue, typeof(Slice), "TotalStress");
      this.BindTextValueAndUnit(ShearStressLabel, ShearStressValue, typeof(Slice), "ShearStress");
      this.BindTextValueAndUnit(ExternalLoadLabel, ExternalLoadValue, typeof(Slice), "ExternalLoad");
      this.BindTextValueAndUnit(NormalStressLabel, NormalStressValue, typeof(Slice), "NormalStress");


      // Runs after InitializeComponent, which anchors the value labels to the right.
      FormsSupport.RepairRightAnchoredControls(this);
      // These colors come from Slice, so a change there recolors these labels too.
      WeightValue.ForeColor = Slice.LoadsColor; 
      ExternalLoadValue.ForeColor = Slice.LoadsColor;     
      ShearStressValue.ForeColor = Slice.ShearColor;
      NormalStressValue.ForeColor = Slice.NormalColor;
      // InitializeComponent sets Name to "SliceForcesDialog", so this later assignment is the one
      // that stays, and IPropertyControl.Name returns "Slice".
      this.Name = "Slice";
      // Follows model changes and slice selections published elsewhere in the program.
      DataEventPublisher.OnChanged += OnPublisherChanged;
    }

    #endregion Constructor functions

    #region Public functions

    /// <summary>
    /// Set/Get of selected object.
    /// </summary>
    public object SelectedObject
    {
      // Returns the control itself, not the slice.
      get { return this; }
      set
      {
        // Any other value keeps the previous slice, and UpdateUI then finds nothing changed.
        if (value is Slice)
        {
          slice = (Slice) value;
          // The curve is kept so that a published index can later be turned back into a slice of
          // the same curve.
          slidingCurve = slice.SlidingCurve;
          // The index is taken in the slice's own curve and feeds the group title.
          selectedSliceIndex = slice.SlidingCurve.Slices.IndexOf((Slice)value);
        }
        // For a slice that is not in its own curve, IndexOf gives -1 and the title becomes "Slice
        // 0".
        UpdateUI();
      }
    }

    public bool IsVisible
    {
      // False only until the first slice is set, because nothing here clears it again.
      get { return slice != null; }
    }

    /// <summary>
    /// The two checks are separate ifs, so a sender is tested against both cases.
    /// </summary>
    void OnPublisherChanged(object aSender, PublishEventArgs aResult)
    {
      // A model change may update the values of the same Slice object; clearing lastSlice makes
      // UpdateUI rebind it even though the reference is unchanged.
      if (aSender is SlidingModel)
      {
        lastSlice = null;
        UpdateUI();
      }
      // Slice selections arrive with the Slice type as sender and a zero based index as the first
      // object. The index is looked up in the curve of the slice shown last, and unboxed as an
      // int.
      if (aSender.Equals(typeof (Slice)))
      {
        var aObject = aResult.Objects[0];
        // Before any slice has been shown, slidingCurve is null and the selection is ignored. For
        // example, index 2 selects the third slice of that curve and shows it as "Slice 3".
        if (aObject != null && slidingCurve != null)
          SelectedObject = slidingCurve.Slices[(int) aObject];
      }
    }

    /// <summary>
    /// Updates the GUI
    /// </summary>
    void UpdateUI()
    {
      // Rebinding happens only when the slice reference changes, so later calls for the same slice
      // leave the shown values as they are.
      if (slice != lastSlice)
      {
        if (slice != null)
        {
          // The title is one based: index 0 shows as "Slice 1".
          SliceGroup.Text = LocalizationManager.GetTranslatedText(typeof(Slice), "Slice") + " " + (selectedSliceIndex + 1);
          // Assign fills every label bound in the constructor from this slice, and SliceControl
          // gets the same instance to draw.
          this.Assign(slice);
          SliceControl.Slice = slice;
        }
        else
        {
          this.Assign(null);
        }
        // Recording the shown slice here is what makes repeated calls with the same slice do
        // nothing until lastSlice is cleared.
        lastSlice = slice;
      }    
    }

    /// <summary>
    /// Wired to tableLink.LinkClicked in InitializeComponent.
    /// </summary>
    private void tableLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // This control only raises the request; the publisher opens the table of all slices.
      DataEventPublisher.OpenRequest(typeof(Slice));
    }

    #endregion

    #region Designer guarded functions

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The handler is removed only on an explicit dispose. DataEventPublisher.OnChanged is
      // reached through the type, so without this the event would keep a reference to the control
      // and still call OnPublisherChanged after disposal.
      if (disposing)
      {
        DataEventPublisher.OnChanged -= OnPublisherChanged;
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SliceGroup = new DevExpress.XtraEditors.GroupControl();
      this.SliceControl = new Quarovan.Stability.Forms.SliceControl();
      this.PropertiesPanel = new System.Windows.Forms.Panel();
      this.ShearStressValue = new DevExpress.XtraEditors.LabelControl();
      this.ShearStressLabel = new DevExpress.XtraEditors.LabelControl();
      this.WeightValue = new DevExpress.XtraEditors.LabelControl();
      this.WeightLabel = new DevExpress.XtraEditors.LabelControl();
      this.TotalPorePressureValue = new DevExpress.XtraEditors.LabelControl();
      this.TotalPorePressureLabel = new DevExpress.XtraEditors.LabelControl();
      this.EffectiveStressValue = new DevExpress.XtraEditors.LabelControl();
      this.EffectiveStressLabel = new DevExpress.XtraEditors.LabelControl();
      this.HydrostaticPorePressureValue = new DevExpress.XtraEditors.LabelControl();
      this.HydrostaticPorePressureLabel = new DevExpress.XtraEditors.LabelControl();
      this.PiezometricPorePressureValue = new DevExpress.XtraEditors.LabelControl();
      this.PiezometricPorePressureLabel = new DevExpress.XtraEditors.LabelControl();
      this.DegreeOfConsolidationPorePressureValue = new DevExpress.XtraEditors.LabelControl();
      this.DegreeOfConsolidationPorePressureLabel = new DevExpress.XtraEditors.LabelControl();
      this.TotalStressValue = new DevExpress.XtraEditors.LabelControl();
      this.TotalStressLabel = new DevExpress.XtraEditors.LabelControl();
      this.ExternalLoadValue = new DevExpress.XtraEditors.LabelControl();
      this.ExternalLoadLabel = new DevExpress.XtraEditors.LabelControl();
      this.NormalStressValue = new DevExpress.XtraEditors.LabelControl();
      this.NormalStressLabel = new DevExpress.XtraEditors.LabelControl();
      this.CohesionValue = new DevExpress.XtraEditors.LabelControl();
      this.CohesionLabel = new DevExpress.XtraEditors.LabelControl();
      this.PhiValue = new DevExpress.XtraEditors.LabelControl();
      this.PhiLabel = new DevExpress.XtraEditors.LabelControl();
      this.YValue = new DevExpress.XtraEditors.LabelControl();
      this.YLabel = new DevExpress.XtraEditors.LabelControl();
      this.XValue = new DevExpress.XtraEditors.LabelControl();
      this.XLabel = new DevExpress.XtraEditors.LabelControl();
      this.ViewGroupControl = new DevExpress.XtraEditors.GroupControl();
      this.tableLink = new System.Windows.Forms.LinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this.SliceGroup)).BeginInit();
      this.SliceGroup.SuspendLayout();
      this.PropertiesPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ViewGroupControl)).BeginInit();
      this.ViewGroupControl.SuspendLayout();
      this.SuspendLayout();
      // 
      // SliceGroup
      // 
      this.SliceGroup.Controls.Add(this.SliceControl);
      this.SliceGroup.Controls.Add(this.PropertiesPanel);
      this.SliceGroup.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SliceGroup.Location = new System.Drawing.Point(0, 0);
      this.SliceGroup.Margin = new System.Windows.Forms.Padding(4);
      this.SliceGroup.Name = "SliceGroup";
      this.SliceGroup.Size = new System.Drawing.Size(489, 810);
      this.SliceGroup.TabIndex = 8;
      this.SliceGroup.Text = "Slice";
      // 
      // SliceControl
      // 
      this.SliceControl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.SliceControl.Location = new System.Drawing.Point(2, 439);
      this.SliceControl.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
      this.SliceControl.MaximumSize = new System.Drawing.Size(0, 369);
      this.SliceControl.MinimumSize = new System.Drawing.Size(133, 0);
      this.SliceControl.Name = "SliceControl";
      this.SliceControl.Size = new System.Drawing.Size(485, 369);
      this.SliceControl.Slice = null;
      this.SliceControl.TabIndex = 1;
      // 
      // PropertiesPanel
      // 
      this.PropertiesPanel.Controls.Add(this.ShearStressValue);
      this.PropertiesPanel.Controls.Add(this.ShearStressLabel);
      this.PropertiesPanel.Controls.Add(this.WeightValue);
      this.PropertiesPanel.Controls.Add(this.WeightLabel);
      this.PropertiesPanel.Controls.Add(this.TotalPorePressureValue);
      this.PropertiesPanel.Controls.Add(this.TotalPorePressureLabel);

      this.PropertiesPanel.Controls.Add(this.EffectiveStressValue);
      this.PropertiesPanel.Controls.Add(this.EffectiveStressLabel);
      this.PropertiesPanel.Controls.Add(this.HydrostaticPorePressureValue);
      this.PropertiesPanel.Controls.Add(this.HydrostaticPorePressureLabel);
      this.PropertiesPanel.Controls.Add(this.PiezometricPorePressureValue);
      this.PropertiesPanel.Controls.Add(this.PiezometricPorePressureLabel);
      this.PropertiesPanel.Controls.Add(this.DegreeOfConsolidationPorePressureValue);
      this.PropertiesPanel.Controls.Add(this.DegreeOfConsolidationPorePressureLabel);
      this.PropertiesPanel.Controls.Add(this.TotalStressValue);
      this.PropertiesPanel.Controls.Add(this.TotalStressLabel);
      this.PropertiesPanel.Controls.Add(this.ExternalLoadValue);
      this.PropertiesPanel.Controls.Add(this.ExternalLoadLabel);
      this.PropertiesPanel.Controls.Add(this.NormalStressValue);
      this.PropertiesPanel.Controls.Add(this.NormalStressLabel);
      
      this.PropertiesPanel.Controls.Add(this.CohesionValue);
      this.PropertiesPanel.Controls.Add(this.CohesionLabel);
      this.PropertiesPanel.Controls.Add(this.PhiValue);
      this.PropertiesPanel.Controls.Add(this.PhiLabel);
      this.PropertiesPanel.Controls.Add(this.YValue);
      this.PropertiesPanel.Controls.Add(this.YLabel);
      this.PropertiesPanel.Controls.Add(this.XValue);
      this.PropertiesPanel.Controls.Add(this.XLabel);
      this.PropertiesPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.PropertiesPanel.Location = new System.Drawing.Point(2, 24);
      this.PropertiesPanel.Margin = new System.Windows.Forms.Padding(4);
      this.PropertiesPanel.Name = "PropertiesPanel";
      this.PropertiesPanel.Size = new System.Drawing.Size(485, 367);
      this.PropertiesPanel.TabIndex = 2;
      // 
      // ShearStressValue
      // 
      this.ShearStressValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ShearStressValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.ShearStressValue.Location = new System.Drawing.Point(332, 305);
      this.ShearStressValue.Margin = new System.Windows.Forms.Padding(4);
      this.ShearStressValue.Name = "ShearStressValue";
      this.ShearStressValue.Size = new System.Drawing.Size(83, 17);
      this.ShearStressValue.TabIndex = 36;
      this.ShearStressValue.Text = "ShearStress";
      // 
      // ShearStressLabel
      // 
      this.ShearStressLabel.Location = new System.Drawing.Point(21, 305);
      this.ShearStressLabel.Margin = new System.Windows.Forms.Padding(4);
      this.ShearStressLabel.Name = "ShearStressLabel";
      this.ShearStressLabel.Size = new System.Drawing.Size(70, 16);
      this.ShearStressLabel.TabIndex = 35;
      this.ShearStressLabel.Text = "ShearStress";
      // 
      // WeightValue
      // 
      this.WeightValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.WeightValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.WeightValue.Location = new System.Drawing.Point(332, 118);
      this.WeightValue.Margin = new System.Windows.Forms.Padding(4);
      this.WeightValue.Name = "WeightValue";
      this.WeightValue.Size = new System.Drawing.Size(49, 17);
      this.WeightValue.TabIndex = 36;
      this.WeightValue.Text = "Weight";
      // 
      // WeightLabel
      // 
      this.WeightLabel.Location = new System.Drawing.Point(21, 118);
      this.WeightLabel.Margin = new System.Windows.Forms.Padding(4);
      this.WeightLabel.Name = "WeightLabel";
      this.WeightLabel.Size = new System.Drawing.Size(40, 16);
      this.WeightLabel.TabIndex = 35;
      this.WeightLabel.Text = "Weight";
      // 
      // TotalPorePressureValue
      // 
      this.TotalPorePressureValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.TotalPorePressureValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.TotalPorePressureValue.Location = new System.Drawing.Point(332, 282);
      this.TotalPorePressureValue.Margin = new System.Windows.Forms.Padding(4);
      this.TotalPorePressureValue.Name = "TotalPorePressureValue";
      this.TotalPorePressureValue.Size = new System.Drawing.Size(127, 17);
      this.TotalPorePressureValue.TabIndex = 36;
      this.TotalPorePressureValue.Text = "TotalPorePressure";
      // 
      // TotalPorePressureLabel
      // 
      this.TotalPorePressureLabel.Location = new System.Drawing.Point(20, 282);
      this.TotalPorePressureLabel.Margin = new System.Windows.Forms.Padding(4);
      this.TotalPorePressureLabel.Name = "TotalPorePressureLabel";
      this.TotalPorePressureLabel.Size = new System.Drawing.Size(105, 16);
      this.TotalPorePressureLabel.TabIndex = 35;
      this.TotalPorePressureLabel.Text = "TotalPorePressure";
      // 
      // EffectiveStressValue
      // 
      this.EffectiveStressValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.EffectiveStressValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.EffectiveStressValue.Location = new System.Drawing.Point(332, 235);
      this.EffectiveStressValue.Margin = new System.Windows.Forms.Padding(4);
      this.EffectiveStressValue.Name = "EffectiveStressValue";
      this.EffectiveStressValue.Size = new System.Drawing.Size(102, 17);
      this.EffectiveStressValue.TabIndex = 36;
      this.EffectiveStressValue.Text = "EffectiveStress";
      // 
      // EffectiveStressLabel
      // 
      this.EffectiveStressLabel.Location = new System.Drawing.Point(20, 235);
      this.EffectiveStressLabel.Margin = new System.Windows.Forms.Padding(4);
      this.EffectiveStressLabel.Name = "EffectiveStressLabel";
      this.EffectiveStressLabel.Size = new System.Drawing.Size(84, 16);
      this.EffectiveStressLabel.TabIndex = 35;
      this.EffectiveStressLabel.Text = "EffectiveStress";
      // 
      // HydrostaticPorePressureValue
      // 
      this.HydrostaticPorePressureValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.HydrostaticPorePressureValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.HydrostaticPorePressureValue.Location = new System.Drawing.Point(332, 165);
      this.HydrostaticPorePressureValue.Margin = new System.Windows.Forms.Padding(4);
      this.HydrostaticPorePressureValue.Name = "HydrostaticPorePressureValue";
      this.HydrostaticPorePressureValue.Size = new System.Drawing.Size(172, 17);
      this.HydrostaticPorePressureValue.TabIndex = 36;
      this.HydrostaticPorePressureValue.Text = "HydrostaticPorePressure";
      // 
      // HydrostaticPorePressureLabel
      // 
      this.HydrostaticPorePressureLabel.Location = new System.Drawing.Point(20, 165);
      this.HydrostaticPorePressureLabel.Margin = new System.Windows.Forms.Padding(4);
      this.HydrostaticPorePressureLabel.Name = "HydrostaticPorePressureLabel";
      this.HydrostaticPorePressureLabel.Size = new System.Drawing.Size(139, 16);
      this.HydrostaticPorePressureLabel.TabIndex = 35;
      this.HydrostaticPorePressureLabel.Text = "HydrostaticPorePressure";
      // 
      // PiezometricPorePressureValue
      // 
      this.PiezometricPorePressureValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.PiezometricPorePressureValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.PiezometricPorePressureValue.Location = new System.Drawing.Point(330, 188);
      this.PiezometricPorePressureValue.Margin = new System.Windows.Forms.Padding(4);
      this.PiezometricPorePressureValue.Name = "PiezometricPorePressureValue";
      this.PiezometricPorePressureValue.Size = new System.Drawing.Size(171, 17);
      this.PiezometricPorePressureValue.TabIndex = 36;
      this.PiezometricPorePressureValue.Text = "PiezometricPorePressure";
      // 
      // PiezometricPorePressureLabel
      // 
      this.PiezometricPorePressureLabel.Location = new System.Drawing.Point(20, 188);
      this.PiezometricPorePressureLabel.Margin = new System.Windows.Forms.Padding(4);
      this.PiezometricPorePressureLabel.Name = "PiezometricPorePressureLabel";
      this.PiezometricPorePressureLabel.Size = new System.Drawing.Size(142, 16);
      this.PiezometricPorePressureLabel.TabIndex = 35;
      this.PiezometricPorePressureLabel.Text = "PiezometricPorePressure";
      // 
      // DegreeOfConsolidationPorePressureValue
      // 
      this.DegreeOfConsolidationPorePressureValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.DegreeOfConsolidationPorePressureValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.DegreeOfConsolidationPorePressureValue.Location = new System.Drawing.Point(332, 212);
      this.DegreeOfConsolidationPorePressureValue.Margin = new System.Windows.Forms.Padding(4);
      this.DegreeOfConsolidationPorePressureValue.Name = "DegreeOfConsolidationPorePressureValue";
      this.DegreeOfConsolidationPorePressureValue.Size = new System.Drawing.Size(251, 17);
      this.DegreeOfConsolidationPorePressureValue.TabIndex = 36;
      this.DegreeOfConsolidationPorePressureValue.Text = "DegreeOfConsolidationPorePressure";
      // 
      // DegreeOfConsolidationPorePressureLabel
      // 
      this.DegreeOfConsolidationPorePressureLabel.Location = new System.Drawing.Point(20, 212);
      this.DegreeOfConsolidationPorePressureLabel.Margin = new System.Windows.Forms.Padding(4);
      this.DegreeOfConsolidationPorePressureLabel.Name = "DegreeOfConsolidationPorePressureLabel";
      this.DegreeOfConsolidationPorePressureLabel.Size = new System.Drawing.Size(206, 16);
      this.DegreeOfConsolidationPorePressureLabel.TabIndex = 35;
      this.DegreeOfConsolidationPorePressureLabel.Text = "DegreeOfConsolidationPorePressure";
      // 
      // TotalStressValue
      // 
      this.TotalStressValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.TotalStressValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.TotalStressValue.Location = new System.Drawing.Point(330, 258);
      this.TotalStressValue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TotalStressValue.Name = "TotalStressValue";
      this.TotalStressValue.Size = new System.Drawing.Size(78, 17);
      this.TotalStressValue.TabIndex = 36;
      this.TotalStressValue.Text = "TotalStress";
      // 
      // TotalStressLabel
      // 
      this.TotalStressLabel.Location = new System.Drawing.Point(20, 258);
      this.TotalStressLabel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TotalStressLabel.Name = "TotalStressLabel";
      this.TotalStressLabel.Size = new System.Drawing.Size(65, 16);
      this.TotalStressLabel.TabIndex = 35;
      this.TotalStressLabel.Text = "TotalStress";
      // 
      // ExternalLoadValue
      // 
      this.ExternalLoadValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ExternalLoadValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.ExternalLoadValue.Location = new System.Drawing.Point(332, 142);
      this.ExternalLoadValue.Margin = new System.Windows.Forms.Padding(4);
      this.ExternalLoadValue.Name = "ExternalLoadValue";
      this.ExternalLoadValue.Size = new System.Drawing.Size(91, 17);
      this.ExternalLoadValue.TabIndex = 36;
      this.ExternalLoadValue.Text = "ExternalLoad";
      // 
      // ExternalLoadLabel
      // 
      this.ExternalLoadLabel.Location = new System.Drawing.Point(21, 142);
      this.ExternalLoadLabel.Margin = new System.Windows.Forms.Padding(4);
      this.ExternalLoadLabel.Name = "ExternalLoadLabel";
      this.ExternalLoadLabel.Size = new System.Drawing.Size(73, 16);
      this.ExternalLoadLabel.TabIndex = 35;
      this.ExternalLoadLabel.Text = "ExternalLoad";
      // 
      // NormalStressValue
      // 
      this.NormalStressValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.NormalStressValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.NormalStressValue.Location = new System.Drawing.Point(330, 329);
      this.NormalStressValue.Margin = new System.Windows.Forms.Padding(4);
      this.NormalStressValue.Name = "NormalStressValue";
      this.NormalStressValue.Size = new System.Drawing.Size(93, 17);
      this.NormalStressValue.TabIndex = 36;
      this.NormalStressValue.Text = "NormalStress";
      // 
      // NormalStressLabel
      // 
      this.NormalStressLabel.Location = new System.Drawing.Point(21, 329);
      this.NormalStressLabel.Margin = new System.Windows.Forms.Padding(4);
      this.NormalStressLabel.Name = "NormalStressLabel";
      this.NormalStressLabel.Size = new System.Drawing.Size(77, 16);
      this.NormalStressLabel.TabIndex = 35;
      this.NormalStressLabel.Text = "NormalStress";
      // 
      // CohesionValue
      // 
      this.CohesionValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.CohesionValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.CohesionValue.Location = new System.Drawing.Point(332, 95);
      this.CohesionValue.Margin = new System.Windows.Forms.Padding(4);
      this.CohesionValue.Name = "CohesionValue";
      this.CohesionValue.Size = new System.Drawing.Size(64, 17);
      this.CohesionValue.TabIndex = 38;
      this.CohesionValue.Text = "Cohesion";
      // 
      // CohesionLabel
      // 
      this.CohesionLabel.Location = new System.Drawing.Point(21, 95);
      this.CohesionLabel.Margin = new System.Windows.Forms.Padding(4);
      this.CohesionLabel.Name = "CohesionLabel";
      this.CohesionLabel.Size = new System.Drawing.Size(52, 16);
      this.CohesionLabel.TabIndex = 37;
      this.CohesionLabel.Text = "Cohesion";
      // 
      // PhiValue
      // 
      this.PhiValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.PhiValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.PhiValue.Location = new System.Drawing.Point(332, 71);
      this.PhiValue.Margin = new System.Windows.Forms.Padding(4);
      this.PhiValue.Name = "PhiValue";
      this.PhiValue.Size = new System.Drawing.Size(21, 17);
      this.PhiValue.TabIndex = 36;
      this.PhiValue.Text = "Phi";
      // 
      // PhiLabel
      // 
      this.PhiLabel.Location = new System.Drawing.Point(21, 71);
      this.PhiLabel.Margin = new System.Windows.Forms.Padding(4);
      this.PhiLabel.Name = "PhiLabel";
      this.PhiLabel.Size = new System.Drawing.Size(17, 16);
      this.PhiLabel.TabIndex = 35;
      this.PhiLabel.Text = "Phi";
      // 
      // YValue
      // 
      this.YValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.YValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.YValue.Location = new System.Drawing.Point(332, 48);
      this.YValue.Margin = new System.Windows.Forms.Padding(4);
      this.YValue.Name = "YValue";
      this.YValue.Size = new System.Drawing.Size(10, 17);
      this.YValue.TabIndex = 34;
      this.YValue.Text = "Y";
      // 
      // YLabel
      // 
      this.YLabel.Location = new System.Drawing.Point(21, 48);
      this.YLabel.Margin = new System.Windows.Forms.Padding(4);
      this.YLabel.Name = "YLabel";
      this.YLabel.Size = new System.Drawing.Size(8, 16);
      this.YLabel.TabIndex = 33;
      this.YLabel.Text = "Y";
      // 
      // XValue
      // 
      this.XValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.XValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.XValue.Location = new System.Drawing.Point(332, 25);
      this.XValue.Margin = new System.Windows.Forms.Padding(4);
      this.XValue.Name = "XValue";
      this.XValue.Size = new System.Drawing.Size(11, 17);
      this.XValue.TabIndex = 32;
      this.XValue.Text = "X";
      // 
      // XLabel
      // 
      this.XLabel.Location = new System.Drawing.Point(21, 25);
      this.XLabel.Margin = new System.Windows.Forms.Padding(4);
      this.XLabel.Name = "XLabel";
      this.XLabel.Size = new System.Drawing.Size(8, 16);
      this.XLabel.TabIndex = 31;
      this.XLabel.Text = "X";
      // 
      // ViewGroupControl
      // 
      this.ViewGroupControl.Controls.Add(this.tableLink);
      this.ViewGroupControl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.ViewGroupControl.Location = new System.Drawing.Point(0, 810);
      this.ViewGroupControl.Margin = new System.Windows.Forms.Padding(4);
      this.ViewGroupControl.Name = "ViewGroupControl";
      this.ViewGroupControl.Size = new System.Drawing.Size(489, 90);
      this.ViewGroupControl.TabIndex = 9;
      this.ViewGroupControl.Text = "View";
      // 
      // tableLink
      // 
      this.tableLink.AutoSize = true;
      this.tableLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.tableLink.Location = new System.Drawing.Point(25, 47);
      this.tableLink.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.tableLink.Name = "tableLink";
      this.tableLink.Size = new System.Drawing.Size(169, 17);
      this.tableLink.TabIndex = 0;
      this.tableLink.TabStop = true;
      this.tableLink.Text = "Open slice data in a table";
      this.tableLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.tableLink_LinkClicked);
      // 
      // SliceForcesDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.SliceGroup);
      this.Controls.Add(this.ViewGroupControl);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "SliceForcesDialog";
      this.Size = new System.Drawing.Size(489, 900);
      ((System.ComponentModel.ISupportInitialize)(this.SliceGroup)).EndInit();
      this.SliceGroup.ResumeLayout(false);
      this.PropertiesPanel.ResumeLayout(false);
      this.PropertiesPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ViewGroupControl)).EndInit();
      this.ViewGroupControl.ResumeLayout(false);
      this.ViewGroupControl.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    #region IPropertyControl Members

    /// <summary>
    /// Forwards to Control.Name, which the constructor sets to "Slice".
    /// </summary>
    string IPropertyControl.Name
    {
      // The getter and setter use the control's own Name, so a name set through the interface also
      // renames the control.
      get { return Name; }
      set { Name = value; }
    }

    #endregion
  }
}
