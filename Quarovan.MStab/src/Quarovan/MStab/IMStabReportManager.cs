using System.ComponentModel;

namespace Quarovan.MStab
{
    /// <summary>
    /// Interface for report
    /// </summary>
    public interface IMStabReportManager
    {
        /// <summary>
        /// Checks if the report has been initialized or not.
        /// </summary>
        bool IsReportInitialized { get; set; }

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        MStabProject Project { get; set; }

        /// <summary>
        /// Creates the detail controls for the MacroStability reports.
        /// </summary>
        /// <returns>The <see cref="IComponent"/>.</returns>
        IComponent ShowReportSelectionComponent();

        /// <summary>
        /// Gets the control component for the report.
        /// </summary>
        /// <returns>The <see cref="IComponent"/>.</returns>
        IComponent GetReportControlComponent();

        /// <summary>
        /// Sets the reportable level and position.
        /// </summary>
        void SetReportableLevelAndPosition();
    }
}
