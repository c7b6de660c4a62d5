/*
 * Checks the preconsolidation stress points of a stability model's soil profile and returns their
 * validation results. Validate runs a gate check first: with no soil profile it returns an empty
 * array, and with a surface lacking soil or no second surface line it returns one error.
 * Otherwise, and only when some layer uses the preconsolidation stress shear strength model
 * without POP, it runs three checks in order: points above the surface line, an empty point list,
 * and points lying on a geometry curve. Each check adds at most one warning however many points
 * fail.
 */
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.Language;
using Quarovan.Standard.Reflection;
using Quarovan.Standard.Validation;

namespace Quarovan.WTIStability
{
    public class PreConsolidationStressListValidator
    { 
        /// <summary>
        /// Every check reads the soil profile, surface line and geometry from this model at the
        /// time Validate is called, not when the validator is built.
        /// </summary>
        private readonly StabilityModel model;

        public PreConsolidationStressListValidator(StabilityModel stabilityModel)
        {
            model = stabilityModel;
        }

        /// <summary>
        /// These IDs are attached to the results through AddPropertyAndID against the
        /// PreconsolidationStresses property, so callers can tell the findings apart.
        /// </summary>
        public const string CannotValidateMissingDataId = "NO_VALIDATE_MISSING_DATA";
        public const string DataOutOfBounds = "PRECONSOLIDATION_DATA_OUT_OF_BOUNDS";
        public const string DataOnLayerBoundary = "PRECONSOLIDATION_DATA_ON_LAYER_BOUNDARY";

        public IValidationResult[] Validate()
        {
            var validationResults = new List<IValidationResult>();
            // The && short-circuit is needed: IsPreconsolidationStressDataRequired dereferences
            // each surface's Soil, which is only known to be non-null once the gate has passed.
            if (RequiredDataAvailableForValidation(validationResults) && IsPreconsolidationStressDataRequired())
            {
                ValidateDataInsideProfileBounds(validationResults);
                ValidateDataAvailableForSoilProfile(validationResults);
                ValidateDataNotOnLayerBoundary(validationResults);
            }
            return validationResults.ToArray();
        }

        private bool RequiredDataAvailableForValidation(ICollection<IValidationResult> validationMessages)
        {
            // A missing profile ends validation silently, with no message, because the error text
            // needs the profile name.
            if (model.SoilProfile == null)
            {
                return false;
            }
            if (model.SoilProfile.Surfaces.Any(s => s.Soil == null) || model.SurfaceLine2 == null)
            {
                var validationMessage = LocalizationManager.GetTranslatedText(this, "Validation::NoValidationDueLackingData_LocationName{0}");
                var locationValidationMessage = string.Format(validationMessage, model.SoilProfile.Name);
                var validationResult = new ValidationResult(ValidationResultType.Error, locationValidationMessage, model);
                validationResult.AddPropertyAndID(m => m.SoilProfile.PreconsolidationStresses, CannotValidateMissingDataId);
                validationMessages.Add(validationResult);
                return false;
            }
            return true;
        }

        private bool IsPreconsolidationStressDataRequired()
        {
            // True if at least one layer would need stress points; layers that use POP instead are
            // ignored.
            return model.SoilProfile.Surfaces.Any(s => s.Soil.ShearStrengthModel == ShearStrengthModel.PreconsolidationStress && !s.Soil.UsePop);
        }

        /// <summary>
        /// Unlike the other warnings, this one carries a repairer, and its ID is a literal rather
        /// than a public constant.
        /// </summary>
        private ValidationResult Create_NoPreconsolidationStress_ValidationResult()
        {
            var validationMessage = LocalizationManager.GetTranslatedText(this, "Validation::NoPreconsolidationStress_LocationName{0}");
            var locationValidationMessage = string.Format(validationMessage, model.SoilProfile.Name);
            var validationResult = new ValidationResult(ValidationResultType.Warning, locationValidationMessage, model);
            validationResult.Repairer = new MissingPreconsolidationStressRepairer();
            validationResult.AddPropertyAndID(m => m.SoilProfile.PreconsolidationStresses, "NO_PRE_CON_DATA");
            return validationResult;
        }

        private void ValidateDataInsideProfileBounds(ICollection<IValidationResult> validationMessages)
        {
            // With an empty stress list Any is false, so no warning is added here; the missing
            // data is reported by the next check.
            if (model.SoilProfile.PreconsolidationStresses.Any(PreConsolidationStressOutsideSoilProfileBounds))
            {
                var validationMessage = LocalizationManager.GetTranslatedText(this, "Validation::PreconsolidationStressOutOfBounds_LocationName{0}");
                var locationValidationMessage = string.Format(validationMessage, model.SoilProfile.Name);
                var validationResult = new ValidationResult(ValidationResultType.Warning, locationValidationMessage, model);
                validationResult.AddPropertyAndID(m => m.SoilProfile.PreconsolidationStresses, DataOutOfBounds);
                validationMessages.Add(validationResult);
            }
        }

        private bool PreConsolidationStressOutsideSoilProfileBounds(PreConsolidationStress preConsolidationStress)
        {
            // A point is out of bounds only when it lies strictly above the surface line at its X:
            // with the surface at Z 2.0 for X 10, a point at Z 2.5 fails and a point at Z 2.0
            // passes.
            double maxHeight = model.SurfaceLine2.Geometry.GetZAtX(preConsolidationStress.X);
            return maxHeight < preConsolidationStress.Z;
        }

        private void ValidateDataAvailableForSoilProfile(ICollection<IValidationResult> validationMessages)
        {
            if (!PreConsolidationDataAvailableForSoilProfile())
            {
                validationMessages.Add(Create_NoPreconsolidationStress_ValidationResult());
            }
        }

        private bool PreConsolidationDataAvailableForSoilProfile()
        {
            // An empty list yields the NO_PRE_CON_DATA warning.
            return model.SoilProfile.PreconsolidationStresses.Any();
        }

        private void ValidateDataNotOnLayerBoundary(ICollection<IValidationResult> validationMessages)
        {
            if (model.SoilProfile.PreconsolidationStresses.Any(PreConsolidationStressOnLayerBoundary))
            {
                var validationMessage = LocalizationManager.GetTranslatedText(this, "Validation::PreconsolidationStressOnLayerBoundary_LocationName{0}");
                var locationValidationMessage = string.Format(validationMessage, model.SoilProfile.Name);
                var validationResult = new ValidationResult(ValidationResultType.Warning, locationValidationMessage, model);
                validationResult.AddPropertyAndID(m => m.SoilProfile.PreconsolidationStresses, DataOnLayerBoundary);
                validationMessages.Add(validationResult);
            }
        }

        private bool PreConsolidationStressOnLayerBoundary(PreConsolidationStress preConsolidationStress)
        {
            var foundOnBoundary = false;
            // X, Y and Z are all copied, so the curve test is done on the full three-dimensional
            // point.
            var point3D = new Point3D { X = preConsolidationStress.X, Y = preConsolidationStress.Y, Z = preConsolidationStress.Z };
            // The curves come from the model's Geometry, not from the soil profile, and the point
            // counts as on a boundary if any curve contains it within a tolerance of 0.001.
            foreach (var curve in model.Geometry.Curves)
            {
                if (curve.ContainsPoint(point3D, 0.001))
                {
                    foundOnBoundary = true;
                }
            }
            return foundOnBoundary;
        }
    }
}
