using System.Xml.Serialization;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Ranges;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Class holding the Calculation data
    /// </summary>
    public class CalculationParameters
    {
        private double halfSectionLength;

        private bool isEndSectionFrictionUsed;
        private double minimalRequiredDepth;
        /// <summary>
        /// Starts at 1 rather than 0.
        /// </summary>
        private double startValueSafetyFactor = 1;

        /// <summary>
        /// The minimal required depth
        /// </summary>
        public double MinimalRequiredDepth
        {
            get
            {
                return minimalRequiredDepth;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "MinimalRequiredDepth");
                minimalRequiredDepth = value;
                DataEventPublisher.AfterChange(this, "MinimalRequiredDepth");
            }
        }

        /// <summary>
        /// Sets and gets the initial start value for the Safety factor
        /// used in calculation 
        /// </summary>
        public double StartValueSafetyFactor
        {
            get
            {
                return startValueSafetyFactor;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "StartValueSafetyFactor");
                startValueSafetyFactor = value;
                DataEventPublisher.AfterChange(this, "StartValueSafetyFactor");
            }
        }

        /// <summary>
        /// Sets and gets the half section length. Used to check the minimum length
        /// of a slice in PLAXIS groundmodels.
        /// </summary>
        public double HalfSectionLength
        {
            // Stored as given, with no check against a minimum or sign.
            get
            {
                return halfSectionLength;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HalfSectionLength");
                halfSectionLength = value;
                DataEventPublisher.AfterChange(this, "HalfSectionLength");
            }
        }

        /// <summary>
        /// Sets and gets indicator whether to use end section friction.
        /// Only used in PLAXIS groundmodels.
        /// </summary>
        public bool IsEndSectionFrictionUsed
        {
            get
            {
                return isEndSectionFrictionUsed;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "IsEndSectionFrictionUsed");
                isEndSectionFrictionUsed = value;
                DataEventPublisher.AfterChange(this, "IsEndSectionFrictionUsed");
            }
        }
    }
}
