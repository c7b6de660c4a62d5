using System;

using Quarovan.Geotechnics;
using Quarovan.Probabilistic;
using Quarovan.Standard;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Converts soil stochast means to design values and back, and gives preconsolidation stress
    /// its design value; any other owner or property passes through unchanged.
    /// </summary>
    public class StabilityTransformer : ITransformer
    {
        /// <summary>
        /// For unit conversions, transformation from mean value to design values.
        /// Provide this item and it will be used instead of the one from StabilityModel.
        /// </summary>
        private StabilitySettings stabilitySettings;

        public StabilitySettings StabilitySettings
        {
            get { return stabilitySettings; }
            set { stabilitySettings = value; }
        }

        /// <summary>
        /// For unit conversions, transformation from mean value to design values.
        /// </summary>
        private StabilityModel stabilityModel;

        public StabilityModel StabilityModel
        {
            get { return stabilityModel; }
            set { stabilityModel = value; }
        }

        #region ITransformer members

        /// <summary>
        /// Determines the design value of the given property of the owner
        /// </summary>
        public double GetTransformedValue(object owner, string property, double defaultValue)
        {
            // Unknown soil properties fall through to defaultValue because GetStochast returns
            // null for them.
            if (owner is Soil)
            {
                var soil = (Soil)owner;
                var stochast = GetStochast(soil, property);

                if (stochast != null)
                {
                    double designFactor = GetDesignFactor(stochast);
                    return GetDesignFromMean(stochast, designFactor);
                }
            }
            else if (owner is PreConsolidationStress)
            {
                switch (property)
                {
                    case "StressValue":
                        // Design stress is the 5% lower quantile divided by the factor; with a
                        // quantile of 80 and a factor of 1.05 this gives about 76.2.
                        return ((PreConsolidationStress)owner).StressStochast.GetXFromP(0.05) / GetPreconsolidationStressFactor();
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Sets the mean based on the given parameters
        /// </summary>
        public double SetTransformedValue(object owner, string property, double transformedValue)
        {
            if (owner is Soil)
            {
                var soil = (Soil)owner;
                var stochast = GetStochast(soil, property);
                if (stochast != null)
                {
                    // Writes the new mean back into the stochast, so setting a design value
                    // changes the soil's mean.
                    stochast.Mean = GetMeanFromDesign(stochast, GetDesignFactor(stochast), transformedValue);
                    return stochast.Mean;
                }
            }

            return transformedValue;
        }
        #endregion

        #region Private functions

        private Stochast GetStochast(Soil soil, string property)
        {
            switch (property)
            {
                case "Cohesion":
                    return soil.CohesionStochast;
                case "FrictionAngle":
                    return soil.FrictionAngleStochast;
                // RRatio and RatioCuPc are two names for the same stochast.
                case "RRatio":
                    return soil.RatioCuPcStochast;
                case "RatioCuPc":
                    return soil.RatioCuPcStochast;
                case "RatioCuPcActive":
                    return soil.RatioCuPcActiveStochast;
                case "RatioCuPcPassive":
                    return soil.RatioCuPcPassiveStochast;
                case "CuTop":
                    return soil.CuTopStochast;
                case "CuPassiveTop":
                    return soil.CuPassiveTopStochast;
                case "CuActiveTop":
                    return soil.CuActiveTopStochast;
                case "CuBottom":
                    return soil.CuBottomStochast;
                case "CuPassiveBottom":
                    return soil.CuPassiveBottomStochast;
                case "CuActiveBottom":
                    return soil.CuActiveBottomStochast;
                case "CuGradient":
                    return soil.CuGradientStochast;
                case "POP":
                    return soil.POPStochast;
            }
            return null;
        }

        private double GetDesignFactor(Stochast stochast)
        {
            // The Cu and ratio variants share one design factor, taken from the general Cu or
            // RRatio stochast, so each shared factor is set in one place.
            if (stochast.Owner is Soil)
            {
                var soil = (Soil)stochast.Owner;
                switch (stochast.AssociatedPropertyName)
                {
                    case "RRatio":
                        return soil.RatioCuPcStochast.DesignFactor;
                    case "RatioCuPc":
                        return soil.RatioCuPcStochast.DesignFactor;
                    case "RatioCuPcActive":
                        return soil.RatioCuPcStochast.DesignFactor;
                    case "RatioCuPcPassive":
                        return soil.RatioCuPcStochast.DesignFactor;
                    case "CuTop":
                        return soil.CuStochast.DesignFactor;
                    case "CuPassiveTop":
                        return soil.CuStochast.DesignFactor;
                    case "CuActiveTop":
                        return soil.CuStochast.DesignFactor;
                    case "CuBottom":
                        return soil.CuStochast.DesignFactor;
                    case "CuPassiveBottom":
                        return soil.CuStochast.DesignFactor;
                    case "CuActiveBottom":
                        return soil.CuStochast.DesignFactor;
                    case "CuGradient":
                        return soil.CuStochast.DesignFactor;
                    default:
                        return stochast.DesignFactor;
                }
            }
            return stochast.DesignFactor;
        }

        private double GetPreconsolidationStressFactor()
        {
            if (stabilitySettings != null)
            {
                return stabilitySettings.PreconsolidationStressFactor;    
            }
            if (stabilityModel != null)
            {
                return stabilityModel.PreconsolidationStressModelFactor;
            }
            // With no settings and no model, the quantile is used without reduction.
            return 1;
        }

        #region function from mean to design

        /// <summary>
        /// Calculates the design value for a normal distribution (derived SETOVSTW versie 6.2 501).
        /// </summary>
        /// <param name="partialDesignFactor"> The partial design factor. </param>
        /// <param name="mean"> The mean value. </param>
        /// <param name="designStdDev"> The standard deviation to determine the design. </param>
        /// <param name="variationCoefficient"> The variation coefficient. </param>
        /// <returns> The characteristic value. </returns>
        private double GetNormalDesignFromMean(double partialDesignFactor, double mean, double designStdDev, double variationCoefficient)
        {
            try
            {
                // Mean scaled by 1 plus deviation times variation coefficient, then divided by the
                // factor; for example, mean 10, deviation -1.645, variation 0.1 and factor 1.2
                // give 10 * 0.8355 / 1.2, about 6.96. Floating-point division by zero gives
                // infinity rather than throwing, so the catch rarely returns 0.
                return 1 / partialDesignFactor * mean * (1 + designStdDev * variationCoefficient);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Calculates the design value for a log normal distribution (derived SETOVSTW versie 6.2 501).
        /// </summary>
        /// <param name="partialDesignFactor"> The partial design factor. </param>
        /// <param name="mean"> The mean value. </param>
        /// <param name="designStdDev"> The standard deviation to determine the design. </param>
        /// <param name="variationCoefficient"> The variation coefficient. </param>
        /// <returns> The characteristic value. </returns>
        private double GetLogNormalDesignFromMean(double partialDesignFactor, double mean, double designStdDev, double variationCoefficient)
        {
            try
            {
                // Log-space parameters of a lognormal with the given mean and variation
                // coefficient: sigma = sqrt(ln(1 + V^2)) and mu = ln(mean) - sigma^2 / 2.
                double stDevLogValue = Math.Sqrt(Math.Log(1 + variationCoefficient * variationCoefficient));
                double meanLogValue = 0.5 * Math.Log(mean * mean / (variationCoefficient * variationCoefficient + 1));
                // Quantile at designStdDev standard normal units, then divided by the factor;
                // invalid input such as a zero mean yields NaN or infinity instead of an
                // exception.
                return 1 / partialDesignFactor * Math.Exp(meanLogValue + designStdDev * stDevLogValue);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Calculates the design value for a normal distribution (derived SETOVSTW versie 6.2 501).
        /// </summary>
        /// <param name="stochast">Stochast.</param>
        /// <param name="partialDesignFactor"> The partial design factor. </param>
        /// <returns> The characteristic value. </returns>
        private double GetDesignFromMean(Stochast stochast, double partialDesignFactor)
        {
            switch (stochast.DistributionType)
            {
                case DistributionType.Normal:
                    return GetNormalDesignFromMean(partialDesignFactor, stochast.Mean, stochast.DesignDeviation, stochast.Variation);
                case DistributionType.LogNormal:
                    return GetLogNormalDesignFromMean(partialDesignFactor, stochast.Mean, stochast.DesignDeviation, stochast.Variation);
                case DistributionType.Deterministic:
                    // A deterministic value is only divided by the partial factor.
                    return stochast.Mean / partialDesignFactor;
                default:
                    return stochast.Mean / partialDesignFactor;
            }
        }

        /// <summary>
        /// Returns the mean from a given design value.
        /// </summary>
        /// <param name="stochast">The stochast from which the transformation should be done.</param>
        /// <param name="partialDesignFactor">The partial design factor to be taken into account.</param>
        /// <param name="designValue">The value to be transformed to a mean value.</param>
        /// <returns>A mean value</returns>
        private double GetMeanFromDesign(Stochast stochast, double partialDesignFactor, double designValue)
        {
            switch (stochast.DistributionType)
            {
                case DistributionType.Normal:
                    // The inverses take the absolute standard deviation, where the forward calls
                    // take the variation coefficient.
                    return GetNormalMeanFromDesign(partialDesignFactor, designValue, stochast.DesignDeviation,
                                                   stochast.StandardDeviation);
                case DistributionType.LogNormal:
                    return GetLogNormalMeanFromDesign(partialDesignFactor, designValue, stochast.DesignDeviation,
                                                      stochast.StandardDeviation);
                case DistributionType.Deterministic:
                    return designValue * partialDesignFactor;
                default:
                    return designValue * partialDesignFactor;
            }
        }

        /// <summary>
        /// Calculates the mean value of a normal distribution given a design value (derived from GetNormalDesignFromMean, SETOVSTW versie 6.2 501).
        /// </summary>
        /// <param name="designValue"> The required design value. </param>
        /// <param name="partialDesignFactor"> The partial design factor. </param>
        /// <param name="designStdDev"> The standard deviation to determine the design. </param>
        /// <param name="stdDev"> The standard deviation. </param>
        /// <returns> The mean value. </returns>
        private double GetNormalMeanFromDesign(double partialDesignFactor, double designValue, double designStdDev, double stdDev)
        {
            try
            {
                double f = 1 / partialDesignFactor;
                // Algebraic inverse: design = f * (mean + k * s) gives mean = (design - f * k * s)
                // / f.
                return (designValue - f * designStdDev * stdDev) / f;   
            }
            catch
            { }
            return 0;
        }

        /// <summary>
        /// Calculates the mean value of a log normal distribution for a given design value (derived from GetLogNormalDesignFromMean, SETOVSTW versie 6.2 501).
        /// </summary>
        /// <param name="designValue"> The design value. </param>
        /// <param name="partialDesignFactor"> The partial design factor. </param>
        /// <param name="designStdDev"> The standard deviation to determine the design. </param>
        /// <param name="stdDev"> The standard deviation. </param>
        /// <returns> The mean value. </returns>
        private double GetLogNormalMeanFromDesign(double partialDesignFactor, double designValue, double designStdDev, double stdDev)
        {
            try
            {
                double f = 1 / partialDesignFactor;
                // Starting guess for the mean taken from the normal-style inverse.
                double minValue = designValue - f * designStdDev * stdDev;
                int count = 0;
                double res;
                bool converged = false;
                do
                {
                    // The variation coefficient depends on the unknown mean, so the mean is found
                    // by fixed-point iteration.
                    double varCoefficient1 = stdDev / minValue;
                    double stDevLogValue = Math.Sqrt(Math.Log(1 + varCoefficient1 * varCoefficient1));
                    // mu = ln(design / f) - k * sigma, and the next mean is exp(mu + sigma^2 / 2).
                    double meanLogValue = Math.Log(designValue / f) - designStdDev * stDevLogValue;
                    res = Math.Exp(meanLogValue + 0.5 * stDevLogValue * stDevLogValue);
                    // Stops once the change falls below 0.1% of the design value, or after 21
                    // passes; the last estimate is returned even if it has not converged.
                    converged = (Math.Abs(minValue - res) < 1.0e-03 * designValue);
                    minValue = res;
                    count++;
                } while (!converged && count <= 20);

                return res;
            }
            catch
            { }

            return 0;
        }
        #endregion

        #endregion
    }
}
