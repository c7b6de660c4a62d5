/*
 * Backs a navigation tree whose entries are the labelled parameterless methods of
 * StabilitySelector, answering per-entry visibility, enablement and display-name queries by the
 * method name as a string. Entries either publish one part of the current StabilityModel as the
 * selection with a property-list rebuild, or ask the main form's dynamic table control to draw
 * attention to a row type such as Soil or Nail. Assigning StabilityModel, or a change event sent
 * by that model, makes the selector publish its own AfterChange so the tree can be rebuilt. The
 * model should be set before entries are used, because IsVisible hides every entry until it is.
 */
using System.ComponentModel;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.EventPublisher.Enum;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;
using Quarovan.Geometry;
using Quarovan.Geotechnics;

namespace Quarovan.MStab.Forms
{
    /// <summary>
    /// Navigation tree starter
    /// </summary>
    public class StabilitySelector : IVisibleEnabled, IDescriptive
    {
        /// <summary>
        /// Supplies the geometry editor and the dynamic table control used by the entries that do
        /// not go through the property editor.
        /// </summary>
        private MainForm mainForm;
        private StabilityModel stabilityModel;

        /// <summary>
        /// StabilitySelector constructor
        /// </summary>
        /// <param name="mainForm">The main window</param>
        public StabilitySelector(MainForm mainForm)
        {
            this.mainForm = mainForm;
            DataEventPublisher.OnAfterChange += this.DataEventPublisher_OnAfterChange;
        }

        /// <summary>
        /// Only changes sent by the current model are passed on; the re-published event carries
        /// this selector as sender, so it fails the check here and is not passed on a second time.
        /// </summary>
        void DataEventPublisher_OnAfterChange(object sender, PublishEventArgs e)
        {
            if (sender != null && sender == StabilityModel)
            {
                // then restart tree
                DataEventPublisher.AfterChange(this);
            }
        }

        /// <summary>
        /// Stability model
        /// </summary>
        public StabilityModel StabilityModel
        {
            get { return stabilityModel; }
            // Publishing with this selector as sender on every assignment, including null, lets
            // listeners rebuild the tree for the new model.
            set
            {
                stabilityModel = value;
                DataEventPublisher.AfterChange(this);
            }
        }

        /// <summary>
        /// Starting point click 
        /// </summary>
        [LabelAttribute("Model")]
        public void SelectModel()
        {
            // Each SelectionChanged entry dereferences StabilityModel, so it relies on a model
            // being set; with none, IsVisible already reports the entry hidden.
            DataEventPublisher.SelectionChanged(StabilityModel, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Reliability")]
        public void SelectReliability()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.ProbabilisticDefaults, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Zone areas")]
        public void SelectZoneAreas()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.ZoneAreas, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Waternet")]
        public void SelectWaternet()
        {
            // Selects the waternet currently active in the geotechnics data rather than a fixed
            // one, so the result follows whichever waternet is current when the entry is clicked.
            DataEventPublisher.SelectionChanged(StabilityModel.GeotechnicsData.CurrentWaternet, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Location")]
        public void SelectLocation()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.Location, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Slip plane constraints")]
        public void SelectSlipPlaneConstraints()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.SlipPlaneConstraints, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Surface line")]
        public void SelectSurfaceLine()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.SurfaceLine2, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Geometry")]
        public void SelectGeometry()
        {
            // The geometry editor is made visible before the selection is published, so the editor
            // is already shown when the geometry data is selected.
            FormsSupport.MakeTreeVisible(mainForm.GeometryEditor);
            DataEventPublisher.SelectionChanged(StabilityModel.GeometryData, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Materials")]
        public void SelectMaterials()
        {
            // Materials and the entries below it do not change the property-editor selection; they
            // point the table control at the collection of the given element type instead.
            mainForm.DynamicTableControl.AttractAttention(typeof(Soil));
        }

        [LabelAttribute("Degree of consolidation")]
        public void SelectDegreeOfConsolidation()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(DegreeofConsolidationMatrix));
        }

        [LabelAttribute("Stress curves")]
        public void SelectStressCurves()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(StressCurve));
        }

        [LabelAttribute("Bond stress curves")]
        public void SelectBondStressCurves()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(BondStressCurve));
        }

        [LabelAttribute("Forbidden lines")]
        public void SelectForbiddenLines()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(ForbiddenLines));
        }

        [LabelAttribute("Geotextiles")]
        public void SelectGeotextiles()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(Geotextile));
        }

        [LabelAttribute("Line loads")]
        public void SelectLineLoads()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(LineLoad));
        }

        [LabelAttribute("Nails")]
        public void SelectNails()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(Nail));
        }

        [LabelAttribute("Uniform loads")]
        public void SelectUniformLoads()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(UniformLoad));
        }

        [LabelAttribute("Slices")]
        public void SelectSlices()
        {
            mainForm.DynamicTableControl.AttractAttention(typeof(Slice));
        }

        [LabelAttribute("Reference level")]
        public void SelectReferenceLevel()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.ReferenceLevelLine, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Calculation area")]
        public void SelectCalculationArea()
        {
            // The calculation area entry selects the model's current slip circle.
            DataEventPublisher.SelectionChanged(StabilityModel.CurrentSlipCircle, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Horizontal balance")]
        public void SelectHorizontalBalance()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.HorizontalBalance, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Tree on slope")]
        public void SelectTreeOnSlope()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.TreeOnSlope, PropertyEditorReactionType.RebuildPropertyList);
        }

        [LabelAttribute("Earthquake")]
        public void SelectEarthquake()
        {
            DataEventPublisher.SelectionChanged(StabilityModel.Earthquake, PropertyEditorReactionType.RebuildPropertyList);
        }

        #region IVisibleEnabled Members

        /// <summary>
        /// Selects the calculation method
        /// </summary>
        [LabelAttribute("Calculation method")]
        public void SelectMethod()
        {
            // Both the Model and Calculation method entries end up selecting the whole model.
            SelectModel();
        }

        /// <summary>
        /// Sets the visibility of property
        /// </summary>
        public bool IsVisible(string property)
        {
            // With no model, every entry is reported hidden, which keeps the entries from being
            // used while StabilityModel is null.
            if (stabilityModel == null)
            {
                return false;
            }

            // Cases match the method names as literal strings, so renaming a Select method
            // silently drops it from these rules and it falls through to visible.
            switch (property)
            {
                // Location, surface line and slip plane constraints are shown only for the Bishop
                // and DirectCalculation models; for example, any other CalculationModel value
                // hides all three.
                case "SelectLocation":
                    {
                        return (StabilityModel.CalculationModel == CalculationModel.Bishop) ||
                               (StabilityModel.CalculationModel == CalculationModel.DirectCalculation);
                    }
                case "SelectSurfaceLine":
                    {
                        return (StabilityModel.CalculationModel ==
                                CalculationModel.Bishop) ||
                               (StabilityModel.CalculationModel == CalculationModel.DirectCalculation);
                    }
                case "SelectSlipPlaneConstraints":
                    {
                        return (StabilityModel.CalculationModel ==
                                CalculationModel.Bishop) ||
                               (StabilityModel.CalculationModel == CalculationModel.DirectCalculation);
                    }
                // Any other name, including names that are not entries, is treated as visible.
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Sets the enabled state of property
        /// </summary>
        public bool IsEnabled(string property)
        {
            // Each listed entry is enabled exactly when the model reports the matching property
            // visible, the key being the method name without its "Select" prefix, for example
            // "SelectNails" asks about "Nails".
            switch (property)
            {
                case "SelectBondStressCurves":
                    return StabilityModel.IsVisible("BondStressCurves");
                case "SelectStressCurves":
                    return StabilityModel.IsVisible("StressCurves");
                case "SelectForbiddenLines":
                    return StabilityModel.IsVisible("ForbiddenLines");
                case "SelectGeotextiles":
                    return StabilityModel.IsVisible("Geotextiles");
                case "SelectLineLoads":
                    return StabilityModel.IsVisible("LineLoads");
                case "SelectTreeOnSlope":
                    return StabilityModel.IsVisible("TreeOnSlope");
                case "SelectNails":
                    return StabilityModel.IsVisible("Nails");
                case "SelectHorizontalBalance":
                    return StabilityModel.IsVisible("HorizontalBalance");
                case "SelectUniformLoads":
                    return StabilityModel.IsVisible("UniformLoads");
                default:
                    // Entries not listed, such as Model or Geometry, are always enabled.
                    break;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Get the name of the current model
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public string GetName(string property)
        {
            // Only three entries get a computed name carrying the current model state; for
            // example, with HasZonePlot true the zone areas entry reads "Zone Areas: On", and with
            // IsReliability false the reliability entry reads "Reliability: Off".
            switch(property)
            {
                case "SelectMethod":
                    return "Model type: " + StabilityModel.ModelOption;
                case "SelectZoneAreas":
                    return "Zone Areas: " + ((StabilityModel.HasZonePlot) ? "On" : "Off");
                case "SelectReliability":
                    return "Reliability: " + ((StabilityModel.IsReliability) ? "On" : "Off");
            }
            // Every other entry gets null from here.
            return null;
        }

        /// <summary>
        /// Returns the description
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public string GetDescription(string property)
        {
            // No entry carries a description.
            return null;
        }

        /// <summary>
        /// Returns the subcategory
        /// </summary>
        public string GetCategory(string property)
        {
            // All entries share the same empty category.
            return "";
        }

        /// <summary>
        /// Returns the impact
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public Impact? GetImpact(string property)
        {
            // Every entry reports ReadOnly impact, whatever the property name.
            return Impact.ReadOnly;
        }

        /// <summary>
        /// Returns the format 
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public string GetFormat(string property)
        {
            return null;
        }


        /// <summary>
        /// Tree entries are actions rather than quantities, so none reports a unit.
        /// </summary>
        public Standard.Units.UnitType? GetUnit(string property)
        {
            return null;
        }
    }
}
