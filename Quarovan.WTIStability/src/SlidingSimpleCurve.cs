using Quarovan.Geometry;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The best slip curve found so far while a calculation runs: its points and safety factor.
    /// </summary>
    public class SlidingSimpleCurve : GeometryPointString
    {
        private double safetyFactor;
        private bool running;

        public double SafetyFactor
        {
            get { return safetyFactor; }
            set { safetyFactor = value; }
        }

        /// <summary>
        /// The part of the calculation done, from 0 to 1.
        /// </summary>
        public double Progress { get; set; }

        /// <summary>
        /// True while the calculation that updates this curve is still busy.
        /// </summary>
        public bool Running
        {
            get { return running; }
            set { running = value; }
        }
    }
}
