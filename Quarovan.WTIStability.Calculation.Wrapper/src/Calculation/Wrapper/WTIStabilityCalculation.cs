/*
 * Wraps a macrostability-inwards stability model for an external caller. One of the Initialize
 * methods must run first: it deserializes the model and sets global mechanism and reliability
 * flags. After that, Validate, Run or the probabilistic calls work on the stored model. For
 * probabilistic use, stochasts are gathered from soils, preconsolidation stresses and the model
 * uncertainty, then filtered by name and exposed by one-based index. ApplyAndRun installs an
 * XTransformer in the global TransformerManager, runs the calculation and returns its Z value,
 * restoring the previous global transformer and language afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Quarovan.WTIStability;
using Quarovan.WTIStability.IO;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard;
using Quarovan.Standard.Language;
using Quarovan.Probabilistic;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Mechanisms;
using Quarovan.Geometry;
using System.IO;

namespace Quarovan.WTIStability.Calculation.Wrapper
{
    public class WTIStabilityCalculation
    {        
        /// <summary>
        /// Filled only by InitializeForProbabilistic. Its order defines the one-based index used by
        /// GetStochast and GetInitialValue, and the position of each value in the x array passed to
        /// ApplyAndRun.
        /// </summary>
        List<Stochast> stochasts = new List<Stochast>();
        private StabilityModel stabilityModel;
        private LanguageType language = LanguageType.Dutch;

        public void InitializeForDeterministic(string xml)
        {
            stabilityModel = WTIDeserializer.Deserialize(xml, false);
            MechanismSupport.Mechanisms = new[]{Mechanism.MacrostabilityInwards};
            ReliabilityView.IsReliability = false;
            stabilityModel.OnlyMinimumSafetyCurve = false;
            // A null MinimumSafetyCurve is what makes ApplyAndRun perform its extra first
            // calculation.
            stabilityModel.MinimumSafetyCurve = null;
            
        }

        public void InitializeForProbabilistic(string xml)
        {
            // Empty or whitespace input leaves any earlier model and stochast list untouched.
            if (!string.IsNullOrWhiteSpace(xml))
            {
                // The argument may be a file path or the XML text itself; an existing file path
                // takes precedence.
                if (File.Exists(xml))
                {
                    xml = File.ReadAllText(xml);
                }
                stabilityModel = WTIDeserializer.Deserialize(xml, true);
                MechanismSupport.Mechanisms = new[] { Mechanism.MacrostabilityInwards };

                // Reliability mode is on only while the stochasts are collected below, and is
                // switched off again before returning.
                ReliabilityView.IsReliability = true;
                stabilityModel.OnlyMinimumSafetyCurve = true;
                stabilityModel.MinimumSafetyCurve = null;

                stochasts.Clear();
                stochasts.AddRange(GetStochasts());
                // Iterating backwards lets RemoveAt drop items without shifting the ones still to
                // be checked.
                for (var i = stochasts.Count - 1; i >= 0; i--)
                {
                    if (!IsStochasticVariable(stochasts[i].Name))
                    {
                        stochasts.RemoveAt(i);
                    }
                }

                ReliabilityView.IsReliability = false;
            }
        }

        private List<Stochast> GetStochasts()
        {
            List<Stochast> list = new List<Stochast>();
            if (stabilityModel.SoilProfile != null)
            {
                // Distinct makes a soil shared by several surfaces contribute its stochasts once.
                foreach (Soil soil in stabilityModel.SoilProfile.Surfaces.Select(p => p.Soil).Distinct())
                {
                    if (soil != null)
                    {
                        list.AddRange(soil.GetStochasts());
                    }
                }
                foreach (PreConsolidationStress stress in stabilityModel.SoilProfile.PreconsolidationStresses)
                {
                    if (stress != null)
                    {
                        list.Add(stress.StressStochast);
                    }
                }
                // Added last and without a null check, and only when a soil profile exists.
                list.Add(stabilityModel.ModelUncertaintyParameterStochast);
            }
            return list;
        }

        public Quarovan.Standard.Language.LanguageType Language
        {
            get
            {
                return this.language;
            }
            set
            {
                this.language = value;
            }
        }

        public string Validate()
        {
            // The language is switched only for the validation call, so messages come out in
            // Language; the caller's language is restored afterwards.
            var oldLanguage = LocalizationManager.CurrentLanguage;
            LocalizationManager.CurrentLanguage = Language;
            var validationResults = Quarovan.Standard.Validator.Validate(stabilityModel);
            LocalizationManager.CurrentLanguage = oldLanguage;

            return WTISerializer.SerializeValidation(validationResults);
        }

        /// <summary>
        /// Only stochasts with these names stay in the list; every other name is dropped.
        /// </summary>
        private static bool IsStochasticVariable(string property)
        {
            switch (property)
            {
                case "Cohesion":
                case "FrictionAngle":
                case "ModelUncertaintyParameter":
                case "POP":
                case "RatioCuPc":
                case "StrengthIncreaseExponent":
                case "StressValue":                    
                    return true;
                default:
                    return false;
            }
        }

        public int GetStochastCount()
        {
            return stochasts.Count;
        }

        /// <summary>
        /// The index is one-based: index 1 reads stochasts[0]. A stochast that does not vary is
        /// reported as Deterministic, with its mean in par1 and zeros elsewhere. A varying one
        /// reports mean, deviation and shift, and par4 is always 0.
        /// </summary>
        public void GetStochast(int index, ref string name, ref string distributionType,
            ref double par1, ref double par2, ref double par3, ref double par4)
        {
            var stochast = stochasts[index - 1];
            name = stochast.Name;
            if (!stochast.IsVarying())
            {
                distributionType = DistributionType.Deterministic.ToString();
                par1 = stochast.Mean;
                par2 = 0.0;
                par3 = 0.0;
                par4 = 0.0;
            }
            else
            {
                distributionType = stochast.DistributionType.ToString();
                par1 = stochast.Mean;
                par2 = stochast.Deviation;
                par3 = stochast.Shift;
                par4 = 0.0;
            }
            
        }
      
        /// <summary>
        /// Gives the highest water level to consider: the Z of the dike top at river when that
        /// point is defined, otherwise the highest Z of the geometry surface line.
        /// </summary>
        public double GetMaxWaterLevel()
        {
            var surfaceLine = stabilityModel.SurfaceLine2;
            if (surfaceLine.IsDefined(CharacteristicPointType.DikeTopAtRiver))
            {
                return surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z;
            }

            return stabilityModel.Geometry.SurfaceLine.GetMaxZ();
        }

        public double ApplyAndRun(double[] x, double waterLevel)
        {
            var oldLanguage = LocalizationManager.CurrentLanguage;
            LocalizationManager.CurrentLanguage = Language;
            var transformer = TransformerManager.Transformer;

            AssessmentCalculationResult result = null;
            try
            {
                DataEventPublisher.InvokeWithoutPublishingEvents(() =>
                {
                    var inwardsCalculator = new StabilityInwardsCalculation();

                    var calculatingMinimumCalculation = stabilityModel.MinimumSafetyCurve == null;
                    var deterministicOutcome = true;

                    // An x array of all zeros, including an empty one, is treated as a request for
                    // the deterministic outcome.
                    foreach (double xValue in x)
                    {
                        if (xValue != 0.0)
                        {
                            deterministicOutcome = false;
                            break;
                        }
                    }
                    (stabilityModel.Location).WaterLevelRiver = waterLevel;
                    // Both initializers null MinimumSafetyCurve, so this extra first run normally
                    // takes place. It uses the default transformer for the deterministic case and
                    // x otherwise.
                    if (calculatingMinimumCalculation)
                    {
                        if (deterministicOutcome)
                        {
                            TransformerManager.Transformer = new WtiStabilityTransformer();
                        }
                        else
                        {
                            TransformerManager.Transformer = new XTransformer(stochasts, waterLevel, x);
                        }

                        result = inwardsCalculator.Execute(stabilityModel);
                    }

                    // In the deterministic case the caller's array is overwritten in place with
                    // each stochast's value at u = 0. For example, x = {0, 0} becomes the two
                    // stochasts' values at u = 0, and those values drive the run below.
                    if (deterministicOutcome)
                    {
                        for (var i = 0; i < stochasts.Count; i++)
                        {
                            x[i] = stochasts[i].GetXFromU(0.0);
                        }
                    }
                    // This second execution always runs with the x values, and its result is the
                    // one returned.
                    var transformer1 = new XTransformer(stochasts, waterLevel, x);
                    TransformerManager.Transformer = transformer1;
                    result = inwardsCalculator.Execute(stabilityModel);
                });
            }
            finally
            {
                // Restored even when the calculation throws, so a failed run does not leave the
                // global transformer or language changed.
                TransformerManager.Transformer = transformer;
                LocalizationManager.CurrentLanguage = oldLanguage;
            }
            return result.ZValue;
        }

        /// <summary>
        /// Performs a single deterministic calculation and returns the serialized result. The
        /// language is restored only after serialization, so the output text is in Language.
        /// </summary>
        public string Run()
        {
            var oldLanguage = LocalizationManager.CurrentLanguage;
            LocalizationManager.CurrentLanguage = Language;
            StabilityAssessmentCalculationResult result = null;
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                var inwardsCalculator = new StabilityInwardsCalculation();
                result = inwardsCalculator.Execute(stabilityModel);
            });
            var output = WTISerializer.SerializeResult(result);
            LocalizationManager.CurrentLanguage = oldLanguage;
            return output;
        }

        /// <summary>
        /// Uses the one-based index like GetStochast. It asks the default transformer for the
        /// current value of the stochast's owner property, passing NaN as the default value.
        /// </summary>
        public double GetInitialValue(int index)
        {
            var stochast = stochasts[index - 1];
            var transformer = new WtiStabilityTransformer();
            return transformer.GetTransformedValue(stochast.Owner, stochast.AssociatedPropertyName, double.NaN);
        }
    }
}
