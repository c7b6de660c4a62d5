/*
 * Holds the WTIStability calculation settings with their defaults, and every setter passes its new
 * value through SetAndNotify together with a lambda that names a property. The model uncertainty
 * is stored as a normal stochast rather than a plain number. The constructor makes the settings
 * object that stochast's owner. ModelUncertaintyParameter is a read-only, virtual value obtained
 * from TransformerManager, with the stochast's current mean passed as the default.
 */
using System.Linq.Expressions;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.Units;
using Quarovan.Probabilistic;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// All settings that customizable through the user interface of WTIStability.
    /// </summary>
    public class StabilitySettings
    {
        #region fields

        /// <summary>
        /// Measured in meters according to the Unit attribute.
        /// </summary>
        private double lengthEffectIntensity = 300; //default is 300.
        private double dikeSectionSensitiveLengthFraction = 0.75;
        private bool createZones = true;
        private double maximumSlideWidth = 1.0;
        /// <summary>
        /// Has no initializer, so a new instance starts with a minimal circle length of 0.
        /// </summary>
        private double minimalCircleLength;
        private double minimalPlaneDepth = 2.0;
        private double requiredForcePointsInSlices = 0.9;
        private double maxAllowedAngleBetweenSlices = 90.0;
        /// <summary>
        /// Normal distribution with standard deviation 0.02 around 0.98, created per settings
        /// instance and named after the derived ModelUncertaintyParameter property.
        /// </summary>
        private Stochast modelUncertaintyParameterStochast = new Stochast("ModelUncertaintyParameter") 
        { 
            Mean = 0.98, 
            Deviation = 0.02, 
            DeviationType = StochastDeviationType.Standard,
            DistributionType = DistributionType.Normal 
        };

        private double preconsolidationStressFactor = 1.05;

        #endregion

        #region constructors

        public StabilitySettings()
        {
            // Done in the constructor because a field initializer cannot refer to this, so the
            // stochast's Owner can only be set here.
            modelUncertaintyParameterStochast.Owner = this; // make it notify its owner as a generic
        }

        #endregion

        #region public properties

        [Unit(UnitType.LengthMeter)]
        public double LengthEffectIntensity
        {
            get
            {
                return lengthEffectIntensity;
            }
            set
            {
                // Each setter hands the backing field by out, the new value and a lambda selecting
                // the property to SetAndNotify, so the getter reads whatever that call stored.
                this.SetAndNotify(out lengthEffectIntensity, value, x => x.LengthEffectIntensity); 
            }
        }

        [Unit(UnitType.RelativeUnitless)]
        public double DikeSectionSensitiveLengthFraction
        {
            get
            {
                return dikeSectionSensitiveLengthFraction;
            }
            set
            {
                this.SetAndNotify(out dikeSectionSensitiveLengthFraction, value, x => x.DikeSectionSensitiveLengthFraction); 
            }
        }

        public bool CreateZones
        {
            get
            {
                return createZones;
            }
            set
            {
                this.SetAndNotify(out createZones, value, ss => ss.CreateZones); 
            }
        }

        [Unit(UnitType.LengthMeter)]
        [Translation("MaximumSliceWidth")]
        public double MaximumSlideWidth
        {
            get
            {
                return maximumSlideWidth;
            }
            set
            {
                this.SetAndNotify(out maximumSlideWidth, value, ss => ss.MaximumSlideWidth); 
            }
        }

        [Unit(UnitType.LengthMeter)]
        [Translation("SlipPlaneMinLength")]
        public double MinimalCircleLength
        {
            get
            {
                return minimalCircleLength;
            }
            set 
            {  
                this.SetAndNotify(out minimalCircleLength, value, ss => ss.MinimalCircleLength); 
            }
        }

        [Unit(UnitType.LengthMeter)]
        public double MinimalPlaneDepth
        {
            get
            {
                return minimalPlaneDepth;
            }
            set
            {
                // Default depth is 2.0 meters.
                this.SetAndNotify(out minimalPlaneDepth, value, ss => ss.MinimalPlaneDepth);
            }
        }

        [Unit(UnitType.RelativeUnitless)]
        [XmlOldName("MinReqPercForcePointsInSlices")]
        public double RequiredForcePointsInSlices
        {
            get
            {
                return requiredForcePointsInSlices;
            }
            set
            {
                // A relative fraction with default 0.9.
                this.SetAndNotify(out requiredForcePointsInSlices, value,
                                  ss => ss.RequiredForcePointsInSlices);
            }
        }

        [Unit(UnitType.Degree)]
        public double MaxAllowedAngleBetweenSlices
        {
            get
            {
                return maxAllowedAngleBetweenSlices;
            }
            set
            {
                // In degrees, default 90.0.
                this.SetAndNotify(out maxAllowedAngleBetweenSlices, value,
                                  ss => ss.MaxAllowedAngleBetweenSlices);
            }
        }

        [Translation("ModelUncertaintyParameter")]
        public Stochast ModelUncertaintyParameterStochast
        {
            get
            {
                return modelUncertaintyParameterStochast;
            }
            set 
            {  
                // The lambda selects ModelUncertaintyParameter, the read-only value derived from
                // this stochast, rather than ModelUncertaintyParameterStochast itself.
                this.SetAndNotify(out modelUncertaintyParameterStochast, value, ss => ss.ModelUncertaintyParameter); 
            }
        }
        
        [Unit]
        public virtual double ModelUncertaintyParameter
        {
            get
            {
                // Calls TransformerManager.GetTransformedValue with this object, a lambda
                // selecting this same property, and the stochast mean as the default value; with
                // the defaults that mean is 0.98.
                return Quarovan.Standard.TransformerManager.GetTransformedValue(this, s => s.ModelUncertaintyParameter, ModelUncertaintyParameterStochast.Mean);
            }
        }

        [Unit]
        public double PreconsolidationStressFactor 
        { 
            get { return preconsolidationStressFactor; }
            set
            {
                // StabilityTransformer's GetPreconsolidationStressFactor reads this value when its
                // StabilitySettings is set and divides the 5% quantile of a PreConsolidationStress
                // by it; for example, a quantile of 105 with the default 1.05 gives 100.
                this.SetAndNotify(out preconsolidationStressFactor, value, ss => ss.PreconsolidationStressFactor);
            }
        }

        #endregion
    }
}
