using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The Levenberg-Marquardt settings of the stability model for slip circle and slip plane
    /// optimizations.
    /// </summary>
    public class LevenbergMarquardtOptions
    {
        private int iterationCount = 50;
        private double tolerance = 1e-4;
        private double differenceStep = 0.05;

        /// <summary>
        /// The largest number of Levenberg-Marquardt steps.
        /// </summary>
        [Minimum(1)]
        [Maximum(10000)]
        public int IterationCount
        {
            get { return iterationCount; }
            set { this.SetAndNotify(out iterationCount, value, o => o.IterationCount); }
        }

        /// <summary>
        /// The search stops when a step lowers the result by less than this fraction.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(1.0)]
        public double Tolerance
        {
            get { return tolerance; }
            set { this.SetAndNotify(out tolerance, value, o => o.Tolerance); }
        }

        /// <summary>
        /// The change of each parameter (in m) by which the derivatives are taken.
        /// </summary>
        [Minimum(1e-6)]
        [Maximum(10.0)]
        [Unit(UnitType.Length)]
        public double DifferenceStep
        {
            get { return differenceStep; }
            set { this.SetAndNotify(out differenceStep, value, o => o.DifferenceStep); }
        }
    }
}
