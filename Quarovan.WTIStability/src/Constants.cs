/*
 * Shared compile-time iteration limits, tolerances, slice-width and coordinate bounds, and angle
 * conversion factors. Because these are const, their values are copied into every assembly
 * compiled against them, so editing one needs a rebuild of all dependents.
 */
namespace Quarovan.WTIStability
{
    public class Constants
    {
        public const int CMaxIter = 15;
        public const int CMaxIterUpliftEquilibrium = 20;
        public const double RelaxationFactorUpliftMomentEquilibrium = 0.7;
        public const int CMaxSpencerIterations = 10;
        public const double CSafetyAccuracySpencer = 0.0001;
        public const double CDeltaAccuracySpencer = 0.0001;
        public const double MinimumSliceWidth = 0.001;
        public const double FMinStart = 9999.999;
        /// <summary>
        /// CDegreeToRad and RadianToDegree are reciprocals (their product is 1); keep them in step
        /// if either is changed.
        /// </summary>
        public const double CDegreeToRad = 0.017453292519943295;
        public const double RadianToDegree = 57.29577951308232;
        public const double CAlmostZero = 1e-09;
        public const double CGeoAccu = 0.001;
        public const double VerticalGeoAccu = 0.01;
        public const double CGeoEps = 0.0005;
        public const double CGeometryExtension = 1000;
        public const double CMaxCoor = 9.9999999999e+07;
    }
}
