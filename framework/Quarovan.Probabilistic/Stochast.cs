using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Probabilistic
{
    /// <summary>
    /// A random model variable: its distribution, mean, deviation and shift, and the owner whose
    /// property it describes. Changes are published for the stochast and for its owner.
    /// </summary>
    public class Stochast
    {
        private const string StochastSuffix = "Stochast";

        // Rational approximation of the standard normal quantile (Acklam), relative error below 1.2e-9.
        private static readonly double[] QuantileA = { -3.969683028665376e+01, 2.209460984245205e+02, -2.759285104469687e+02, 1.383577518672690e+02, -3.066479806614716e+01, 2.506628277459239e+00 };
        private static readonly double[] QuantileB = { -5.447609879822406e+01, 1.615858368580409e+02, -1.556989798598866e+02, 6.680131188771972e+01, -1.328068155288572e+01 };
        private static readonly double[] QuantileC = { -7.784894002430293e-03, -3.223964580411365e-01, -2.400758277161838e+00, -2.549732539343734e+00, 4.374664141464968e+00, 2.938163982698783e+00 };
        private static readonly double[] QuantileD = { 7.784695709041462e-03, 3.224671290700398e-01, 2.445134137142996e+00, 3.754408661907416e+00 };
        private const double QuantileTail = 0.02425;

        private string associatedPropertyName;
        private DistributionType distributionType;
        private StochastDeviationType deviationType = StochastDeviationType.Standard;
        private double mean;
        private double deviation;
        private double shift;
        private double designFactor = 1.0;

        /// <summary>
        /// Creates a normally distributed stochast with mean and deviation 0.
        /// </summary>
        public Stochast(string name) : this(name, DistributionType.Normal)
        {
        }

        public Stochast(string name, DistributionType distributionType) : this(name, distributionType, 0.0)
        {
        }

        public Stochast(string name, DistributionType distributionType, double mean)
        {
            Name = name;
            this.distributionType = distributionType;
            this.mean = mean;
        }

        public string Name { get; set; }

        /// <summary>
        /// The object whose property this stochast describes; it is told about every change.
        /// </summary>
        public object Owner { get; set; }

        /// <summary>
        /// The owner property the stochast stands for. When not set, it follows from an owner
        /// property marked [Stochast(AutoAssociatedProperty = true)] that holds this stochast.
        /// </summary>
        public string AssociatedPropertyName
        {
            get
            {
                return associatedPropertyName ?? GetAutoAssociatedPropertyName();
            }
            set
            {
                associatedPropertyName = value;
            }
        }

        public DistributionType DistributionType
        {
            get { return distributionType; }
            set { SetAndNotify(ref distributionType, value, "DistributionType"); }
        }

        public double Mean
        {
            get { return mean; }
            set { SetAndNotify(ref mean, value, "Mean"); }
        }

        /// <summary>
        /// The spread: a standard deviation or a coefficient of variation, see <see cref="DeviationType"/>.
        /// </summary>
        public double Deviation
        {
            get { return deviation; }
            set { SetAndNotify(ref deviation, value, "Deviation"); }
        }

        public StochastDeviationType DeviationType
        {
            get { return deviationType; }
            set { SetAndNotify(ref deviationType, value, "DeviationType"); }
        }

        /// <summary>
        /// The lower bound of a shifted log-normal distribution.
        /// </summary>
        public double Shift
        {
            get { return shift; }
            set { SetAndNotify(ref shift, value, "Shift"); }
        }

        /// <summary>
        /// The partial factor that divides the characteristic value into the design value.
        /// </summary>
        public double DesignFactor
        {
            get { return designFactor; }
            set { SetAndNotify(ref designFactor, value, "DesignFactor"); }
        }

        /// <summary>
        /// The standard deviation the design value is derived with.
        /// </summary>
        public double DesignDeviation { get; set; }

        /// <summary>
        /// The stochast as it is shown, e.g. in a report: its distribution, mean and deviation.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1:F3} ({2:F3})", DistributionType, Mean, Deviation);
        }

        /// <summary>
        /// The coefficient of variation, standard deviation divided by the mean.
        /// </summary>
        public double Variation
        {
            get
            {
                if (deviationType == StochastDeviationType.Variation)
                {
                    return deviation;
                }
                return mean == 0.0 ? 0.0 : deviation / Math.Abs(mean);
            }
        }

        /// <summary>
        /// The spread as a standard deviation, whichever way <see cref="Deviation"/> is given.
        /// </summary>
        public double StandardDeviation
        {
            get { return deviationType == StochastDeviationType.Standard ? deviation : deviation * Math.Abs(mean); }
        }

        /// <summary>
        /// Takes over the distribution of the other stochast; its name and owner stay.
        /// </summary>
        public void Assign(Stochast other)
        {
            DistributionType = other.DistributionType;
            DeviationType = other.DeviationType;
            Mean = other.Mean;
            Deviation = other.Deviation;
            Shift = other.Shift;
            DesignFactor = other.DesignFactor;
            DesignDeviation = other.DesignDeviation;
        }

        /// <summary>
        /// True when the stochast has a spread, so its value depends on u.
        /// </summary>
        public bool IsVarying()
        {
            return distributionType != DistributionType.Deterministic && StandardDeviation > 0.0;
        }

        /// <summary>
        /// The value at u standard normal units: mean + u * sigma for a normal distribution, and
        /// shift + exp(mu + u * sigma) for a log-normal one whose mean and deviation are those given;
        /// rectangular and triangular ones take the value at the same non-exceedance probability.
        /// </summary>
        public double GetXFromU(double u)
        {
            double standardDeviation = StandardDeviation;
            if (!IsVarying())
            {
                return mean;
            }
            switch (distributionType)
            {
                case DistributionType.Normal:
                    return mean + u * standardDeviation;
                case DistributionType.LogNormal:
                    double shiftedMean = mean - shift;
                    if (shiftedMean <= 0.0)
                    {
                        return double.NaN;
                    }
                    double sigmaSquared = Math.Log(1.0 + standardDeviation * standardDeviation / (shiftedMean * shiftedMean));
                    double mu = Math.Log(shiftedMean) - 0.5 * sigmaSquared;
                    return shift + Math.Exp(mu + u * Math.Sqrt(sigmaSquared));
                case DistributionType.Rectangular:
                    return mean + Math.Sqrt(3.0) * standardDeviation * (2.0 * GetPFromU(u) - 1.0);
                case DistributionType.Triangular:
                    double halfWidth = Math.Sqrt(6.0) * standardDeviation;
                    double p = GetPFromU(u);
                    return p < 0.5
                        ? mean - halfWidth + halfWidth * Math.Sqrt(2.0 * p)
                        : mean + halfWidth - halfWidth * Math.Sqrt(2.0 * (1.0 - p));
                default:
                    return mean;
            }
        }

        /// <summary>
        /// The value that is not exceeded with probability p.
        /// </summary>
        public double GetXFromP(double p)
        {
            return GetXFromU(GetUFromP(p));
        }

        /// <summary>
        /// The standard normal distribution function, with the error function approximation of
        /// Abramowitz and Stegun 7.1.26 (error below 1.5e-7).
        /// </summary>
        private static double GetPFromU(double u)
        {
            double x = Math.Abs(u) / Math.Sqrt(2.0);
            double t = 1.0 / (1.0 + 0.3275911 * x);
            double erf = 1.0 - (((((1.061405429 * t - 1.453152027) * t) + 1.421413741) * t - 0.284496736) * t + 0.254829592) * t * Math.Exp(-x * x);
            return u >= 0 ? 0.5 * (1.0 + erf) : 0.5 * (1.0 - erf);
        }

        private static double GetUFromP(double p)
        {
            if (p <= 0.0)
            {
                return double.NegativeInfinity;
            }
            if (p >= 1.0)
            {
                return double.PositiveInfinity;
            }
            if (p < QuantileTail)
            {
                return TailQuantile(Math.Sqrt(-2.0 * Math.Log(p)));
            }
            if (p > 1.0 - QuantileTail)
            {
                return -TailQuantile(Math.Sqrt(-2.0 * Math.Log(1.0 - p)));
            }
            double q = p - 0.5;
            double r = q * q;
            return Polynomial(QuantileA, r) * q / (Polynomial(QuantileB, r) * r + 1.0);
        }

        private static double TailQuantile(double q)
        {
            return Polynomial(QuantileC, q) / (Polynomial(QuantileD, q) * q + 1.0);
        }

        private static double Polynomial(double[] coefficients, double x)
        {
            double result = 0.0;
            foreach (double coefficient in coefficients)
            {
                result = result * x + coefficient;
            }
            return result;
        }

        private string GetAutoAssociatedPropertyName()
        {
            if (Owner == null)
            {
                return null;
            }
            foreach (PropertyInfo property in Owner.GetType().GetProperties())
            {
                var attribute = (StochastAttribute)Attribute.GetCustomAttribute(property, typeof(StochastAttribute));
                if (attribute != null && attribute.AutoAssociatedProperty && property.PropertyType == typeof(Stochast) &&
                    property.GetIndexParameters().Length == 0 && property.Name.EndsWith(StochastSuffix, StringComparison.Ordinal) &&
                    ReferenceEquals(property.GetValue(Owner, null), this))
                {
                    return property.Name.Substring(0, property.Name.Length - StochastSuffix.Length);
                }
            }
            return null;
        }

        private void SetAndNotify<T>(ref T field, T value, string property)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            DataEventPublisher.BeforeChange(this, property);
            field = value;
            DataEventPublisher.AfterChange(this, property);
            if (Owner != null)
            {
                string ownerProperty = AssociatedPropertyName;
                if (ownerProperty != null)
                {
                    DataEventPublisher.AfterChange(Owner, ownerProperty);
                }
                else
                {
                    DataEventPublisher.AfterChange(Owner);
                }
            }
        }
    }
}
