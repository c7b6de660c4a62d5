/*
 * String keys for headings and data sections of the geotechnics report's waternet and external
 * water level parts.
 */
namespace Quarovan.MStab.Forms
{
    public static class GeoTechnicsReportConstants
    {
        public const string CWaternetHeading = "WaternetHeading";
        public const string CWaternetData = "WaternetData";
        public const string CExternalWaterLevelsHeading = "ExternalWaterLevelsHeading";
    }
}
