/*
 * Keeps the list of assessment scenarios for one location object, keeps one of them active, and
 * switches between them. InitializeScenarios fills the list with one scenario per stochastic soil
 * profile of the owner's soil model, then activates the first one. Switching the active scenario
 * unapplies the old one and applies the new one inside a delayed change that publishes events. The
 * list's delegates create new entries by copying the active scenario, refuse to delete the last
 * entry, and give added entries the profile lookup. A handler on the global after-change event
 * passes soil profile changes of the current scenario on to the owner; Dispose removes that
 * handler and disposes the soil surface profiles held by scenario items.
 */
namespace Quarovan.AssessmentMechanism
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Quarovan.Geometry;
    using Quarovan.Geotechnics;
    using Quarovan.Standard;
    using Quarovan.Standard.Data;
    using Quarovan.Standard.EventPublisher;
    using Quarovan.Standard.Extensions;
    using Quarovan.Standard.Language;
    using Quarovan.Standard.Reflection;
    using Quarovan.Standard.Validation;

    /// <summary>
    /// This class works in combination with <see cref="AssessmentScenario"/> to provide scenario functionality.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class AssessmentScenarioManager<T> : IDisposable where T : DikeLocationInfo
    {
        /// <summary>
        /// The location object whose properties the scenario items target, and the subject of the
        /// validation messages.
        /// </summary>
        protected readonly T ScenarioOwner;

        /// <summary>
        /// Backing list of Scenarios; the constructor wires its add, delete-request and create
        /// delegates to this class's methods.
        /// </summary>
        protected readonly CreatingDelegatedList<AssessmentScenario> scenarios;

        /// <summary>
        /// Backing field of ActiveScenario; changing it through the setter keeps each Apply paired
        /// with a later Unapply.
        /// </summary>
        protected AssessmentScenario activeScenario;

        protected AssessmentScenarioManager(T locationInfo)
        {
            // The list starts empty; it is only filled by InitializeScenarios.
            scenarios = new CreatingDelegatedList<AssessmentScenario>
                            {
                                AddMethod = AddMethod,
                                DeleteRequestMethod = DeleteRequestMethod,
                                CreateMethod = CopyFromActiveScenario
                            };
            ScenarioOwner = locationInfo;
            // The handler reacts to changes of any object, so it filters on its own scenarios;
            // Dispose removes it again.
            DataEventPublisher.OnAfterChange += DataEventPublisherOnOnAfterChange;
        }

        public virtual void Dispose()
        {
            DataEventPublisher.OnAfterChange -= DataEventPublisherOnOnAfterChange;
            // The add and delete hooks are detached first, so the list no longer calls back into
            // this manager while it is being disposed.
            scenarios.AddMethod = null;
            scenarios.DeleteRequestMethod = null;
            // Only mechanisms that work with soil surface profiles put such items into their
            // scenarios, so the others skip the search.
            if (SupportsSoilProfile1D ||
                SupportsSoilProfile2D)
            {
                foreach (AssessmentScenario scenario in Scenarios)
                {
                    foreach (var scenarioItem in scenario.ScenarioItems)
                    {
                        // Items are found by the owner's property name; an item with a null value
                        // (the profile was not 1D when it was created) is skipped.
                        if (scenarioItem.Name == StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile) &&
                            scenarioItem.Value != null)
                        {
                            var soilSurfaceProfile = scenarioItem.Value as SoilSurfaceProfile;
                            soilSurfaceProfile.Dispose();
                        }

                        // The same check as above, for 2D soil surface profiles.
                        if (scenarioItem.Name == StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile2D) &&
                            scenarioItem.Value != null)
                        {
                            var soilSurfaceProfile = scenarioItem.Value as SoilSurfaceProfile2D;
                            soilSurfaceProfile.Dispose();
                        }
                    }
                }
            }
        }

        protected abstract bool SupportsSoilProfile1D { get; }

        protected abstract bool SupportsSoilProfile2D { get; }

        public virtual AssessmentScenario ActiveScenario
        {
            get
            {
                return activeScenario;
            }
            set
            {
                // Assigning the instance that is already active does nothing, so there is no
                // apply/unapply pair and no events.
                if (ReferenceEquals(activeScenario, value))
                {
                    return;
                }

                try
                {
                    // The delay started here is always ended in the finally block, even when Apply
                    // or Unapply throws.
                    Delayed.BeginDelay();
                    DataEventPublisher.BeforeChange(this, m => m.ActiveScenario);
                    if (activeScenario != null)
                    {
                        // The old scenario first takes in its targets' current values, so edits
                        // made while it was active are kept in its items before the targets are
                        // reset.
                        activeScenario.Synchronize();
                        // Clearing to null publishes the unapply changes because nothing follows
                        // them; when switching, the unapply runs silently because the new
                        // scenario's Apply sets the same properties right after.
                        if (value == null)
                        {
                            activeScenario.Unapply();
                        }
                        else
                        {
                            DataEventPublisher.InvokeWithoutPublishingEvents((() => activeScenario.Unapply()));
                        }
                    }

                    // Apply runs only after the field is updated, so code reacting to its changes
                    // already sees the new active scenario.
                    activeScenario = value;
                    if (activeScenario != null)
                    {
                        activeScenario.Apply();
                    }

                    // After-change is raised for ActiveScenario only once the new scenario is
                    // fully applied, and then the action is marked as completed.
                    DataEventPublisher.AfterChange(this, m => m.ActiveScenario);
                    DataEventPublisher.ActionCompleted();
                }
                finally
                {
                    Delayed.EndDelay();
                }
            }
        }

        public virtual IList<AssessmentScenario> Scenarios
        {
            get
            {
                return scenarios;
            }
        }

        /// <summary>
        /// Rebuilds the list without publishing events, then activates the first scenario outside
        /// that block so the switch is published.
        /// </summary>
        public void InitializeScenarios()
        {
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
                {
                    ActiveScenario = null; // To suppress synchronize.
                    // The add and delete hooks are detached while the list is cleared and
                    // refilled, and reattached at the end of this block.
                    scenarios.AddMethod = null;
                    scenarios.DeleteRequestMethod = null;
                    scenarios.Clear();
                    scenarios.AddRange(CreateAssessmentScenarios());
                    // With no soil model, or a model with no profiles, one item-less scenario with
                    // probability 1 is added, so the list is never empty and the probability check
                    // passes.
                    if (scenarios.Count == 0)
                    {
                        scenarios.Add(new AssessmentScenario
                        {
                            Probability = 1
                        });
                    }

                    scenarios.AddMethod = AddMethod;
                    scenarios.DeleteRequestMethod = DeleteRequestMethod;
                });
            // The list holds at least one scenario here, so First does not throw.
            ActiveScenario = scenarios.First();
        }

        /// <summary>
        /// Puts the new embankment material on every soil surface profile of the scenarios that
        /// have items; mechanisms without soil surface profiles are left alone.
        /// </summary>
        public void UpdateDikeEmbankmentMaterial(Soil newDikeEmbankementMaterial)
        {
            if (!(SupportsSoilProfile1D || SupportsSoilProfile2D))
            {
                return;
            }

            var scenariosToUpdate = Scenarios.Where(s => !IsDefaultAssessmentScenario(s));
            foreach (var scenario in scenariosToUpdate)
            {
                foreach (var scenarioItem in scenario.ScenarioItems)
                {
                    var soilSurfaceProfile = scenarioItem.Value as SoilSurfaceProfile;
                    var soilSurfaceProfile2D = scenarioItem.Value as SoilSurfaceProfile2D;
                    // An item is updated only when both its value type and its name match;
                    // continue skips the 2D check for a 1D match.
                    if (soilSurfaceProfile != null)
                    {
                        if (scenarioItem.Name == StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile))
                        {
                            soilSurfaceProfile.DikeEmbankmentMaterial = newDikeEmbankementMaterial;
                            continue;
                        }
                    }

                    if (soilSurfaceProfile2D != null)
                    {
                        if (scenarioItem.Name == StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile2D))
                        {
                            soilSurfaceProfile2D.DikeEmbankmentMaterial = newDikeEmbankementMaterial;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates all scenarios (multiple wrappers)
        /// </summary>
        /// <returns>multiple wrapper validations results</returns>
        [Validate]
        public IValidationResult[] ValidateScenarioProbabilities()
        {
            var validationResults = new List<IValidationResult>();

            // The sum is compared to 1 with a tolerance; for example 0.6 + 0.3 = 0.9 gives an
            // error, while 0.7 + 0.3 passes.
            if (!Scenarios.Sum(s => s.Probability).AlmostEquals(1))
            {
                string message = LocalizationManager.GetTranslatedText(typeof(AssessmentScenarioManager<>), "SumOfScenarioProbabilitiesMustBeOne");
                validationResults.Add(new ValidationResult(ValidationResultType.Error, message, new ScenarioSubject { ActualSelectedObject = ScenarioOwner }));
            }

            foreach (var scenario in Scenarios)
            {
                // Each scenario's own validation results are wrapped, so that they refer to the
                // owner and to that scenario.
                var results = Validator.Validate(scenario);
                foreach (var validationResult in results)
                {
                    validationResults.Add(new ScenarioValidationResult(validationResult, ScenarioOwner, scenario, true));
                }   
            }

            return validationResults.ToArray();
        }

        /// <summary>
        /// Validates the mechanism wrapper
        /// </summary>
        /// <returns>mechanism wrapper validation results</returns>
        [Validate]
        public IValidationResult[] Validate()
        {
            var validationResults = new List<IValidationResult>();

            var iScenarioSubject = new ScenarioSubject { ActualSelectedObject = ScenarioOwner };
            // More than 15 scenarios, so 16 or more, gives only a warning.
            if (Scenarios.Count > 15)
            {
                var message = LocalizationManager.GetTranslatedText(typeof(AssessmentScenarioManager<>), "TooManyScenariosCanHaveNegativePerformance");
                validationResults.Add(new ValidationResult(ValidationResultType.Warning, message, iScenarioSubject));
            }

            // Without a soil model nothing is available, so no profile can be missing; the check
            // also keeps GetAvailableStochasticSoilProfiles from being called without a model.
            var availableStochasticSoilProfiles = ScenarioOwner.StochasticSoilModel != null ? GetAvailableStochasticSoilProfiles() : new StochasticSoilProfile[0];
            // The profiles themselves, not their stochastic wrappers, are compared with each
            // scenario's SoilProfile. With profiles A, B and C and scenarios using A and C, B is
            // reported.
            var profilesWithoutScenario = availableStochasticSoilProfiles.Select(ssp => ssp.Profile).Except(Scenarios.Select(s => s.SoilProfile)).ToArray();
            if (profilesWithoutScenario.Any())
            {
                var message = LocalizationManager.GetTranslatedText(typeof(AssessmentScenarioManager<>), "MissingScenariosForFollowingProfiles_0_");
                var profileNames = string.Join(", ", profilesWithoutScenario.Select(sp => sp.Name));
                var scenariosErrorMessage = string.Format(message, profileNames);
                validationResults.Add(new ValidationResult(ValidationResultType.Error, scenariosErrorMessage, iScenarioSubject));
            }

            return validationResults.ToArray();
        }

        /// <summary>
        /// An iterator: scenarios are built lazily while the caller enumerates, as AddRange does in
        /// InitializeScenarios.
        /// </summary>
        protected virtual IEnumerable<AssessmentScenario> CreateAssessmentScenarios()
        {
            if (ScenarioOwner.StochasticSoilModel == null)
            {
                yield break;
            }

            for (int index = 0; index < ScenarioOwner.StochasticSoilModel.StochasticSoilProfiles.Count; index++)
            {
                var availableStochasticSoilProfile = ScenarioOwner.StochasticSoilModel.StochasticSoilProfiles[index];
                // Names follow the profile index ("Scenario 0", "Scenario 1", ...), and each
                // scenario's probability is taken from its stochastic profile.
                var xScenario = new AssessmentScenario
                                    {
                                        Name = string.Format("Scenario {0}", index),
                                        Probability = availableStochasticSoilProfile.Probability,
                                        GetAvailableStochasticSoilProfiles = GetAvailableStochasticSoilProfiles
                                    };
                // The item holds a clone of the stochastic profile, so it does not share that
                // object with the soil model; the item's name is the profile's name.
                xScenario.AddScenarioItem(ScenarioOwner, StaticReflection.GetMemberName(ScenarioOwner, o => o.CurrentStochasticSoilProfile), availableStochasticSoilProfile.Clone(), availableStochasticSoilProfile.Profile.Name);

                if (SupportsSoilProfile1D)
                {
                    // A profile that is not 1D gives null through the as cast, so the hidden
                    // surface profile item is added with a null value.
                    var soilProfile1D = availableStochasticSoilProfile.Profile as SoilProfile1D;
                    var soilSurfaceProfile = CreateSoilSurfaceProfile1DForScenario(soilProfile1D);

                    var propertyName = StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile);
                    xScenario.AddScenarioItem(ScenarioOwner, propertyName, soilSurfaceProfile, propertyName, false);
                }
                if (SupportsSoilProfile2D)
                {
                    // The same as above for 2D: a profile that is not 2D leaves the hidden item's
                    // value null.
                    var soilProfile2D = availableStochasticSoilProfile.Profile as SoilProfile2D;
                    var soilSurfaceProfile = CreateSoilSurfaceProfile2DForScenario(soilProfile2D);

                    var propertyName = StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile2D);
                    xScenario.AddScenarioItem(ScenarioOwner, propertyName, soilSurfaceProfile, propertyName, false);
                }
                // Subclass items are added after the common ones and so are applied after them.
                AddAssessmentMechanismSpecificScenarioItems(xScenario);

                yield return xScenario;
            }
        }

        protected abstract void AddAssessmentMechanismSpecificScenarioItems(AssessmentScenario scenario);

        /// <summary>
        /// Requires the owner to have a stochastic soil model; it returns a new array on each call.
        /// </summary>
        protected virtual StochasticSoilProfile[] GetAvailableStochasticSoilProfiles()
        {
            T locationInfo = ScenarioOwner;
            return locationInfo.StochasticSoilModel.StochasticSoilProfiles.ToArray();
        }

        /// <summary>
        /// A scenario without items counts as default, like the fallback scenario added by
        /// InitializeScenarios.
        /// </summary>
        protected virtual bool IsDefaultAssessmentScenario(AssessmentScenario scenarioToCheck)
        {
            return !scenarioToCheck.ScenarioItems.Any();
        }

        /// <summary>
        /// Tries "Scenario 0", "Scenario 1", ... in order and returns the first unused name; with
        /// "Scenario 0" and "Scenario 2" present it returns "Scenario 1".
        /// </summary>
        protected virtual string GetUniqueScenarioName()
        {
            int index = 0;
            string name = string.Format("Scenario {0}", index++);
            while (Scenarios.Any(s => s.Name == name))
            {
                name = string.Format("Scenario {0}", index++);
            }

            return name;
        }

        /// <summary>
        /// Cannot remove last scenario
        /// </summary>
        /// <param name="scenarioToDelete">scenario about to be removed</param>
        /// <returns>true if the scenario may be removed, false if it is the last one</returns>
        protected virtual bool DeleteRequestMethod(AssessmentScenario scenarioToDelete)
        {
            // The scenario passed in is not examined; deleting is refused only when it would leave
            // the list empty.
            return scenarios.Count > 1;
        }

        /// <summary>
        /// Gives each scenario added to the list the same profile lookup as the scenarios this
        /// class creates.
        /// </summary>
        protected virtual void AddMethod(AssessmentScenario scenario)
        {
            scenario.GetAvailableStochasticSoilProfiles = GetAvailableStochasticSoilProfiles;
        }

        /// <summary>
        /// The list's create delegate; it needs an active scenario, so InitializeScenarios must
        /// have run. Synchronizing first makes the copy hold the owner's current values.
        /// </summary>
        protected virtual AssessmentScenario CopyFromActiveScenario()
        {
            ActiveScenario.Synchronize();

            var createdScenario = new AssessmentScenario
                                   {
                                       Name = GetUniqueScenarioName(),
                                       GetAvailableStochasticSoilProfiles = GetAvailableStochasticSoilProfiles
                                   };
            // The copy has the same probability as its source, so after a copy the total rises,
            // for example from 1 to 1.5 when the source has 0.5, until the probabilities are
            // edited again.
            createdScenario.Probability = ActiveScenario.Probability;
            foreach (var scenarioItem in ActiveScenario.ScenarioItems)
            {
                // Soil surface profile items get copies linked to the owner. Other values are
                // cloned when they implement ICloneable and shared by reference otherwise.
                if (scenarioItem.Name == StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile))
                {
                    var newSoilSurfaceProfile = CreateCopyOfSoilSurfaceProfile(scenarioItem.Value as SoilSurfaceProfile);

                    createdScenario.AddScenarioItem(scenarioItem.Target, scenarioItem.Property, newSoilSurfaceProfile, scenarioItem.Name, scenarioItem.Visible);
                }
                else if (scenarioItem.Name == StaticReflection.GetMemberName<DikeLocationInfo>(dli => dli.SoilSurfaceProfile2D))
                {
                    var newSoilSurfaceProfile = CreateCopyOfSoilSurfaceProfile2D(scenarioItem.Value as SoilSurfaceProfile2D);

                    createdScenario.AddScenarioItem(scenarioItem.Target, scenarioItem.Property, newSoilSurfaceProfile, scenarioItem.Name, scenarioItem.Visible);
                }
                else
                {
                    var cloneableValue = scenarioItem.Value as ICloneable;
                    var value = cloneableValue != null ? cloneableValue.Clone() : scenarioItem.Value;

                    createdScenario.AddScenarioItem(scenarioItem.Target, scenarioItem.Property, value, scenarioItem.Name, scenarioItem.Visible);
                }
            }

            return createdScenario;
        }

        /// <summary>
        /// Returns null for a null profile, which gives the hidden item its null value.
        /// </summary>
        private SoilSurfaceProfile CreateSoilSurfaceProfile1DForScenario(SoilProfile1D soilProfile1D)
        {
            SoilSurfaceProfile soilSurfaceProfile = null;
            if (soilProfile1D != null)
            {
                // The new profile uses the owner's default embankment material and its surface
                // line.
                soilSurfaceProfile = new SoilSurfaceProfile
                                         {
                                             DikeEmbankmentMaterial = ScenarioOwner.DefaultDikeEmbankmentMaterial,
                                             SurfaceLine = (GeometryPointString)ScenarioOwner.SurfaceLine,
                                             SoilProfile = soilProfile1D
                                         };
            }
            return soilSurfaceProfile;
        }

        private SoilSurfaceProfile2D CreateSoilSurfaceProfile2DForScenario(SoilProfile2D soilProfile2D)
        {
            SoilSurfaceProfile2D soilSurfaceProfile = null;
            if (soilProfile2D != null)
            {
                soilSurfaceProfile = new SoilSurfaceProfile2D
                {
                    DikeEmbankmentMaterial = ScenarioOwner.DefaultDikeEmbankmentMaterial,
                    SurfaceLine = (GeometryPointString)ScenarioOwner.SurfaceLine,
                    SoilProfile2D = soilProfile2D
                };
            }

            return soilSurfaceProfile;
        }

        private SoilSurfaceProfile CreateCopyOfSoilSurfaceProfile(SoilSurfaceProfile originalSoilSurfaceProfile)
        {
            SoilSurfaceProfile newSoilSurfaceProfile = null;
            if (originalSoilSurfaceProfile != null)
            {
                // After cloning, the material and surface line are reset to the owner's current
                // default and surface line, so a material set earlier through
                // UpdateDikeEmbankmentMaterial is not carried over. The soil profile stays shared
                // with the original.
                newSoilSurfaceProfile = (SoilSurfaceProfile)originalSoilSurfaceProfile.Clone();
               
                newSoilSurfaceProfile.DikeEmbankmentMaterial = ScenarioOwner.DefaultDikeEmbankmentMaterial;
                newSoilSurfaceProfile.SurfaceLine = (GeometryPointString)ScenarioOwner.SurfaceLine;
                newSoilSurfaceProfile.SoilProfile = originalSoilSurfaceProfile.SoilProfile;
                for (int soilLayerIndex = 0; soilLayerIndex < originalSoilSurfaceProfile.Surfaces.Count; soilLayerIndex++)
                {
                    //When cloning a soil layer from a valid or invalid profiel in memory it is possible the isAquifer property is not cloned correct, so set it after cloning.
                    newSoilSurfaceProfile.Surfaces[soilLayerIndex].IsAquifer = originalSoilSurfaceProfile.Surfaces[soilLayerIndex].IsAquifer;
                }
            }

            return newSoilSurfaceProfile;
        }

        private SoilSurfaceProfile2D CreateCopyOfSoilSurfaceProfile2D(SoilSurfaceProfile2D originalSoilSurfaceProfile)
        {
            SoilSurfaceProfile2D newSoilSurfaceProfile = null;
            if (originalSoilSurfaceProfile != null)
            {
                // The same as the 1D copy: material and surface line come from the owner, and the
                // 2D soil profile stays shared.
                newSoilSurfaceProfile = (SoilSurfaceProfile2D)originalSoilSurfaceProfile.Clone();

                newSoilSurfaceProfile.DikeEmbankmentMaterial = ScenarioOwner.DefaultDikeEmbankmentMaterial;
                newSoilSurfaceProfile.SurfaceLine = (GeometryPointString)ScenarioOwner.SurfaceLine;
                newSoilSurfaceProfile.SoilProfile2D = originalSoilSurfaceProfile.SoilProfile2D;
                for (int soilLayerIndex = 0; soilLayerIndex < originalSoilSurfaceProfile.Surfaces.Count; soilLayerIndex++)
                {
                    //When cloning a soil layer from a valid or invalid profiel in memory it is possible the isAquifer property is not cloned correct, so set it after cloning.
                    newSoilSurfaceProfile.Surfaces[soilLayerIndex].IsAquifer = originalSoilSurfaceProfile.Surfaces[soilLayerIndex].IsAquifer;
                }
            }

            return newSoilSurfaceProfile;
        }

        /// <summary>
        /// The event is global, so only changes to SoilProfile on scenarios in this manager's list
        /// are handled.
        /// </summary>
        private void DataEventPublisherOnOnAfterChange(object sender, PublishEventArgs e)
        {
            var scenario = sender as AssessmentScenario;
            if (scenario != null)
            {
                if (e.Property == StaticReflection.GetMemberName(scenario, s => s.SoilProfile) &&
                    scenarios.Contains(sender))
                {
                    // Scenarios built by CreateAssessmentScenarios have such an item; First throws
                    // InvalidOperationException for a scenario that has none.
                    var scenarioItem = scenario.ScenarioItems.First(si => si.Value is StochasticSoilProfile);
                    var locationInfo = (T)scenarioItem.Target;
                    // Only the owner's current scenario writes through at once; any other scenario
                    // sets its value when it is applied.
                    if (ReferenceEquals(locationInfo.CurrentScenario, scenario))
                    {
                        locationInfo.CurrentStochasticSoilProfile = (StochasticSoilProfile)scenarioItem.Value;
                    }
                }
            }
        }
    }
}
