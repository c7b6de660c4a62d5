namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// Creates the waternet (phreatic line, head lines and waternet lines) of a location.
    /// </summary>
    public interface IWaternetCreator
    {
        /// <summary>
        /// Rebuilds the waternet from the current state of the location.
        /// </summary>
        void UpdateWaternet(Waternet waternet, Location location);

        /// <summary>
        /// Tells whether the location holds enough valid data to generate a waternet.
        /// </summary>
        bool CanGenerateWaternet(Location location);
    }
}
