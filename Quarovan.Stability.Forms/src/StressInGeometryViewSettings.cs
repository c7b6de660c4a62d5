using System.Linq;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;

namespace Quarovan.Stability.Forms {
    /// <summary>
    /// This class represents all setting in the stress graph view in one collection.
    /// </summary>
    public class StressInGeometryViewSettings {
        private bool areGeometryCurvesLabelVisible;
        /// <summary>
        /// These defaults (points, curves, surfaces, water lines, head lines, axes and ruler shown;
        /// all labels and equal scaling off) are held only in the fields. The linked view settings
        /// made in the constructor do not receive them until a setter or RefreshValues runs.
        /// </summary>
        private bool areGeometryCurvesVisible = true;
        private bool areGeometryPointsLabelVisible;
        private bool areGeometryPointsVisible = true;
        private bool areHeadlineLabelVisible;
        private bool areHeadlineVisible = true;
        private bool arePreaticlineLabelVisible;
        private bool areSurfaceLabelVisible;
        private bool areSurfaceVisible = true;
        private bool areWatrenetlineLabelVisible;
        private bool areWaternetlineVisible = true;
        /// <summary>
        /// Held as an untyped object and only stored and returned here; nothing in this class reads
        /// it.
        /// </summary>
        private object drawManager;
        private GeometryViewSettings geometryViewSettings;
        private bool sameScaleXZ;
        private SoilGeometryViewSettings soilGeometryViewSettings;
        private GeotechnicsViewSettings waternetViewSettings;
        private bool displayGlobalAxes = true;
        private bool rulerVisibility = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public StressInGeometryViewSettings() {
            // All three linked settings start non-null, so forwarding works until a caller assigns
            // null through one of the public setters.
            geometryViewSettings = new GeometryViewSettings();
            waternetViewSettings = new GeotechnicsViewSettings();
            soilGeometryViewSettings = new SoilGeometryViewSettings();
        }

        /// <summary>
        /// Gets or sets the geometry view settings.
        /// </summary>
        public GeometryViewSettings GeometryViewSettings
        {
            get
            {
                return geometryViewSettings;
            }
            set
            {
                geometryViewSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the waternets view settings.
        /// </summary>
        public GeotechnicsViewSettings WaternetViewSettings
        {
            get
            {
                return waternetViewSettings;
            }
            set
            {
                waternetViewSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the soil geometry view settings.
        /// </summary>
        public SoilGeometryViewSettings SoilGeometryViewSettings
        {
            get
            {
                return soilGeometryViewSettings;
            }
            set
            {
                soilGeometryViewSettings = value;
            }
        }

        /// <summary>
        /// Returns whether a ruler is used when normal forces are represented with sticks.
        /// A ruler is used when a stick is not visible due to a small value of the normal-force.
        /// </summary>
        public bool RulerVisibility
        {
            get
            {
                return rulerVisibility;
            }
            set
            {
                rulerVisibility = value;
            }
        }

        /// <summary>
        /// Returns whether the global axis is visible or not.
        /// Global axis represents the x-axis and the y-axis.
        /// </summary>
        public bool DisplayGlobalAxes
        {
            get
            {
                return displayGlobalAxes;
            }
            set
            {
                displayGlobalAxes = value;
            }
        }

        #region Geometry in Geometry

        /// <summary>
        /// Gets or sets whether the geometry points are visible in the graph.
        /// </summary>
        public bool AreGeometryPointsVisible
        {
            get
            {
                return areGeometryPointsVisible;
            }
            set
            {
                areGeometryPointsVisible = value;
                // The linked settings can be set to null through the public property, so the value
                // is always stored here first and forwarded only when a target exists; a later
                // call to RefreshValues forwards it.
                if (!ReferenceEquals(geometryViewSettings, null))
                {
                    geometryViewSettings.AreGeometryPointsVisible = areGeometryPointsVisible;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the geometry curves are visible in the graph.
        /// </summary>
        public bool AreGeometryCurvesVisible
        {
            get
            {
                return areGeometryCurvesVisible;
            }
            set
            {
                areGeometryCurvesVisible = value;
                if (!ReferenceEquals(geometryViewSettings, null))
                {
                    geometryViewSettings.AreGeometryCurvesVisible = areGeometryCurvesVisible;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether geometry surface are visible in the graph.
        /// </summary>
        public bool AreSurfaceVisible
        {
            get
            {
                return areSurfaceVisible;
            }
            set
            {
                areSurfaceVisible = value;
                // Both targets must be non-null before either is updated, so with only one linked
                // neither receives the value. The soil geometry flag and the geometry surface flag
                // are always set together to the same value.
                if (soilGeometryViewSettings != null && !ReferenceEquals(geometryViewSettings, null))
                {
                    soilGeometryViewSettings.AreSoilSurfacesVisible = areSurfaceVisible;
                    geometryViewSettings.AreGeometrySurfaceVisible = areSurfaceVisible;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether geometry in the graph has the same scale setting for x-axis and y-axis.
        /// </summary>
        public bool SameScaleXZ
        {
            get
            {
                return sameScaleXZ;
            }
            set
            {
                sameScaleXZ = value;
            }
        }

        #endregion

        #region Waternet in Geometry

        /// <summary>
        /// Gets or sets whether the water lines are visible in the graph.
        /// </summary>
        public bool AreWaternetlineVisible
        {
            get
            {
                return areWaternetlineVisible;
            }
            set
            {
                areWaternetlineVisible = value;
                if (!ReferenceEquals(waternetViewSettings, null))
                {
                    // Forwards the incoming value, which equals the field just assigned.
                    waternetViewSettings.AreWaternetlinesVisible = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the head lines are visible in the graph.
        /// </summary>
        public bool AreHeadlineVisible
        {
            get
            {
                return areHeadlineVisible;
            }
            set
            {
                areHeadlineVisible = value;
                if (!ReferenceEquals(waternetViewSettings, null))
                {
                    waternetViewSettings.AreHeadlinesVisible = value;
                }
            }
        }

        #endregion

        #region Label Geometry Visible

        /// <summary>
        /// Gets or sets whether the geometry point labels are visible in the graph.
        /// </summary>
        public bool AreGeometryPointsLabelVisible
        {
            get
            {
                return areGeometryPointsLabelVisible;
            }
            set
            {
                areGeometryPointsLabelVisible = value;
                if (!ReferenceEquals(geometryViewSettings, null))
                {
                    geometryViewSettings.IsGeometryPointLabelsOn = areGeometryPointsLabelVisible;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the geometry curve labels are visible in the graph.
        /// </summary>
        public bool AreGeometryCurvesLabelVisible
        {
            get
            {
                return areGeometryCurvesLabelVisible;
            }
            set
            {
                areGeometryCurvesLabelVisible = value;
                if (!ReferenceEquals(geometryViewSettings, null))
                {
                    geometryViewSettings.IsGeometryCurveLabelsOn = areGeometryCurvesLabelVisible;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the geometry surface labels are visible in the graph.
        /// </summary>
        public bool AreSurfaceLabelVisible
        {
            get
            {
                return areSurfaceLabelVisible;
            }
            set
            {
                areSurfaceLabelVisible = value;
                // Same rule as surface visibility: both view settings must be present, and then
                // both label flags receive the same value.
                if (soilGeometryViewSettings != null && !ReferenceEquals(geometryViewSettings, null))
                {
                    soilGeometryViewSettings.AreSoilSurfaceLabelsOn = areSurfaceLabelVisible;
                    geometryViewSettings.IsGeometrySurfaceLabelsOn = areSurfaceLabelVisible;
                }
            }
        }

        #endregion

        #region Label Waternet Visible

        /// <summary>
        /// Gets or sets whether the phreatic line labels are visible in the graph.
        /// </summary>
        public bool ArePreaticlineLabelVisible
        {
            get
            {
                return arePreaticlineLabelVisible;
            }
            set
            {
                arePreaticlineLabelVisible = value;
                if (!ReferenceEquals(waternetViewSettings, null))
                {
                    waternetViewSettings.ArePhreaticlinesLablesVisible = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the waterline labels are visible in the graph.
        /// </summary>
        public bool AreWaternetlineLabelVisible
        {
            get
            {
                return areWatrenetlineLabelVisible;
            }
            set
            {
                areWatrenetlineLabelVisible = value;
                if (!ReferenceEquals(waternetViewSettings, null))
                {
                    waternetViewSettings.AreWaternetlinesLablesVisible = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the headline labels are visible in the graph.
        /// </summary>
        public bool AreHeadlineLabelVisible
        {
            get
            {
                return areHeadlineLabelVisible;
            }
            set
            {
                areHeadlineLabelVisible = value;
                if (!ReferenceEquals(waternetViewSettings, null))
                {
                    waternetViewSettings.AreHeadlinesLablesVisible = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the draw manager.
        /// </summary>
        public object DrawManager
        {
            get
            {
                return drawManager;
            }
            set
            {
                drawManager = value;
            }
        }

        /// <summary>
        /// Refreshes the values. This method sets all properties again.
        /// </summary>
        public void RefreshValues()
        {
            // Every setter forwards its value to the linked view settings, so assigning each
            // property to itself pushes the stored values into view settings that were replaced
            // through the public setters after the values were set. Properties with plain setters
            // (ruler, axes, same scale) change nothing here.
            RulerVisibility = RulerVisibility;
            DisplayGlobalAxes = DisplayGlobalAxes;

            AreGeometryPointsVisible = AreGeometryPointsVisible;
            AreGeometryCurvesVisible = AreGeometryCurvesVisible;
            // The surface setter forwards only when both the soil geometry and the geometry view
            // settings are present. If either is null the value is kept here but neither receives
            // it, so calling this again once both are linked is what brings them in line.
            AreSurfaceVisible = AreSurfaceVisible;
            SameScaleXZ = SameScaleXZ;
            AreWaternetlineVisible = AreWaternetlineVisible;
            AreHeadlineVisible = AreHeadlineVisible;

            AreGeometryPointsLabelVisible = AreGeometryPointsLabelVisible;
            AreGeometryCurvesLabelVisible = AreGeometryCurvesLabelVisible;
            AreSurfaceLabelVisible = AreSurfaceLabelVisible;

            ArePreaticlineLabelVisible = ArePreaticlineLabelVisible;
            AreWaternetlineLabelVisible = AreWaternetlineLabelVisible;
            AreHeadlineLabelVisible = AreHeadlineLabelVisible;
        }

        /// <summary>
        /// Save the settings to the application setting files.
        /// </summary>
        public void SaveToAppSettings()
        {
            Properties.Settings.Default.RulerVisibility = RulerVisibility;
            Properties.Settings.Default.DisplayGlobalAxes = DisplayGlobalAxes;

            Properties.Settings.Default.AreGeometryPointsVisible = AreGeometryPointsVisible;
            Properties.Settings.Default.AreGeometryCurvesVisible = AreGeometryCurvesVisible;
            Properties.Settings.Default.AreSurfaceVisible = AreSurfaceVisible;
            Properties.Settings.Default.SameScaleXZ = SameScaleXZ;
            // The water line flag is stored under the setting named for phreatic lines; the
            // matching read below uses the same key, so both places must be renamed together or
            // the saved value will be lost.
            Properties.Settings.Default.ArePreaticlineVisible = AreWaternetlineVisible;
            Properties.Settings.Default.AreHeadlineVisible = AreHeadlineVisible;

            Properties.Settings.Default.IsStressPointLabelsOn = AreGeometryPointsLabelVisible;
            Properties.Settings.Default.IsStressCurveLabelsOn = AreGeometryCurvesLabelVisible;
            Properties.Settings.Default.IsStressSurfaceLabelsOn = AreSurfaceLabelVisible;

            Properties.Settings.Default.IsStressPhreaticLabelsOn = ArePreaticlineLabelVisible;
            Properties.Settings.Default.IsStressWaterLabelsOn = AreWaternetlineLabelVisible;
            Properties.Settings.Default.IsStressHeadLabelsOn = AreHeadlineLabelVisible;

            // Without this call the assigned values stay in memory only and are gone when the
            // application closes.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Retrieves the settings from the application setting file.
        /// </summary>
        public void RetriveFromAppSettings()
        {
            // Assigning through the properties, not the fields, forwards each loaded value to the
            // linked view settings in the same step, so no separate refresh is needed after
            // loading.
            RulerVisibility = Properties.Settings.Default.RulerVisibility;
            DisplayGlobalAxes = Properties.Settings.Default.DisplayGlobalAxes;

            AreGeometryPointsVisible = Properties.Settings.Default.AreGeometryPointsVisible;
            AreGeometryCurvesVisible = Properties.Settings.Default.AreGeometryCurvesVisible;
            AreSurfaceVisible = Properties.Settings.Default.AreSurfaceVisible;
            SameScaleXZ = Properties.Settings.Default.SameScaleXZ;
            // Reads the key written by the save method for the water line flag; see the note there
            // about the phreatic line name.
            AreWaternetlineVisible = Properties.Settings.Default.ArePreaticlineVisible;
            AreHeadlineVisible = Properties.Settings.Default.AreHeadlineVisible;

            AreGeometryPointsLabelVisible = Properties.Settings.Default.IsStressPointLabelsOn;
            AreGeometryCurvesLabelVisible = Properties.Settings.Default.IsStressCurveLabelsOn;
            // Like the surface visibility flag, this label value reaches the view settings only
            // when both the soil geometry and the geometry view settings are present.
            AreSurfaceLabelVisible = Properties.Settings.Default.IsStressSurfaceLabelsOn;

            ArePreaticlineLabelVisible = Properties.Settings.Default.IsStressPhreaticLabelsOn;
            AreWaternetlineLabelVisible = Properties.Settings.Default.IsStressWaterLabelsOn;
            AreHeadlineLabelVisible = Properties.Settings.Default.IsStressHeadLabelsOn;
        }
    }
}
