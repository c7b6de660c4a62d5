/*
 * Represents one assessment scenario as a named list of scenario item values, with a probability
 * marked by attributes as ranging from 0 to 1, the latest calculation result, and a soil profile
 * chosen from a supplied set of stochastic soil profiles. GetAvailableStochasticSoilProfiles must
 * be assigned before SoilProfile is set; until then the setter throws, GetDomain offers no choices
 * and SoilProfile is disabled. Setting a profile finds the matching stochastic soil profile by
 * reference, stores a clone in the existing soil profile item, then publishes one change event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Geotechnics;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Reflection;
using Quarovan.Standard.Units;

namespace Quarovan.AssessmentMechanism
{
    public class AssessmentScenario : Scenario<object>, IDomain, IVisibleEnabled
    {
        private double probability;
        /// <summary>
        /// Created here so Calculated reads false before any result has been assigned.
        /// </summary>
        private AssessmentCalculationResult assessmentCalculationResult = new AssessmentCalculationResult();

        public AssessmentScenario()
        {
            Name = string.Empty;
            Description = string.Empty;
        }

        [Unit(UnitType.Probability)]
        [PropertyOrder(3, 0)]
        [Clearable]
        [Format("F2", true)]
        [Maximum(1, true)]
        [Minimum(0, true)]
        public double Probability
        {
            get => probability;
            set => DataEventPublisherHelper.SetAndNotify(this, out probability, value, s => s.Probability);
        }

        [PropertyOrder(1, 0)]
        [ReadOnly(true)]
        public string Name { get; set; }

        [PropertyOrder(1, 1)]
        public string Description { get; set; }

        [PropertyOrder(2, 0)]
        public bool Calculated => assessmentCalculationResult.Calculated;

        [PropertyOrder(4, 0)]
        [XmlIgnore]
        public SoilProfile SoilProfile
        {
            // Yields the Profile of the first StochasticSoilProfile among the values, or null when
            // there is none.
            get => Values.OfType<StochasticSoilProfile>().Select(ssp => ssp.Profile).FirstOrDefault();
            set
            {
                if (GetAvailableStochasticSoilProfiles == null)
                {
                    throw new InvalidOperationException($@"{nameof(AssessmentScenario)} requires to have {nameof(GetAvailableStochasticSoilProfiles)} set.");
                }

                // Only the first item holding a StochasticSoilProfile is replaced; the setter
                // never adds an item, so a scenario without one throws.
                var stochasticSoilProfileScenarioItem = ScenarioItems.FirstOrDefault(si => si.Value is StochasticSoilProfile);
                if (stochasticSoilProfileScenarioItem == null)
                {
                    throw new InvalidOperationException($@"{nameof(AssessmentScenario)} requires to have a {nameof(ScenarioItem<int>)} with a {nameof(StochasticSoilProfile)}.");
                }

                // If value is not, by reference, the Profile of any available stochastic soil
                // profile, the item's value becomes null.
                stochasticSoilProfileScenarioItem.Value = GetStochasticSoilProfile(value);

                DataEventPublisher.AfterChange(this, s => s.SoilProfile);
            }
        }

        public AssessmentCalculationResult AssessmentCalculationResult
        {
            get => assessmentCalculationResult;
            set => assessmentCalculationResult = value;
        }

        public Func<StochasticSoilProfile[]> GetAvailableStochasticSoilProfiles { get; set; }

        [DynamicProperties]
        [PropertyOrder(4, 1)]
        public override List<object> Values => base.Values;

        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        public ICollection GetDomain(string property)
        {
            if (property == nameof(SoilProfile))
            {
                // Profiles come back as an array in the provider's order; any other property name
                // yields null.
                return GetAvailableStochasticSoilProfiles == null
                    ? null
                    : GetAvailableStochasticSoilProfiles().Select(ssp => ssp.Profile).ToArray();
            }
            return null;
        }

        private StochasticSoilProfile GetStochasticSoilProfile(SoilProfile value)
        {
            StochasticSoilProfile scenarioItemStochasticSoilProfile = null;
            // Lookup and cloning run with event publishing suppressed; the setter sends its own
            // change notification afterwards.
            DataEventPublisher.InvokeWithoutPublishingEvents(
                () =>
                {
                    var stochasticSoilProfile = GetAvailableStochasticSoilProfiles().FirstOrDefault(
                        si => object.ReferenceEquals(si.Profile, value));

                    if (stochasticSoilProfile != null)
                    {
                        // The item receives the result of Clone, not the instance from the
                        // available list.
                        scenarioItemStochasticSoilProfile = (StochasticSoilProfile)stochasticSoilProfile.Clone();
                    }
                });
            return scenarioItemStochasticSoilProfile;
        }

        #region Extra
        public bool IsVisible(string property)
        {
            return true;
        }

        public bool IsEnabled(string property)
        {
            var enabled = true;

            // The name is resolved from the SoilProfile expression, so the check follows a rename
            // of that property.
            if (StaticReflection.GetMemberName<AssessmentScenario>(this, s => s.SoilProfile) == property)
            {
                enabled = !(GetAvailableStochasticSoilProfiles == null);
            }

            return enabled;
        }
        #endregion Extra
    }
}
