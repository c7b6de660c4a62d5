namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Which waternet lines, and which of their labels, a view shows.
    /// </summary>
    public class GeotechnicsViewSettings
    {
        public GeotechnicsViewSettings()
        {
            AreWaternetlinesVisible = true;
            AreHeadlinesVisible = true;
        }

        public bool AreWaternetlinesVisible { get; set; }

        public bool AreHeadlinesVisible { get; set; }

        public bool ArePhreaticlinesLablesVisible { get; set; }

        public bool AreWaternetlinesLablesVisible { get; set; }

        public bool AreHeadlinesLablesVisible { get; set; }
    }
}
