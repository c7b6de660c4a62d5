/*
 * Repairs a StabilityModel whose soil profile has no preconsolidation stresses by adding one
 * default PreConsolidationStress. It adds nothing when the list already has entries, so repeated
 * calls add at most one. GetRepairDescription returns localized text looked up for this repairer.
 */
using Quarovan.Geotechnics;
using Quarovan.Standard;
using Quarovan.Standard.Language;

namespace Quarovan.WTIStability
{
    public class MissingPreconsolidationStressRepairer : IRepairer
    {
        /// <summary>
        /// Neither Repair nor GetRepairDescription compares the id argument with this value.
        /// </summary>
        public const string NoPreconsolidationStressDataId = "NO_PRE_CON_DATA";

        public void Repair(object subject, string property, string id)
        {
            CheckPreconditions(subject, property, id);
            // The cast throws InvalidCastException when subject is not a StabilityModel.
            var model = (StabilityModel)subject;
            if (model.SoilProfile.PreconsolidationStresses.Count == 0)
            {
                model.SoilProfile.PreconsolidationStresses.Add(new PreConsolidationStress());
            }
        }

        public string GetRepairDescription(object subject, string property, string id)
        {
            CheckPreconditions(subject, property, id);
            return LocalizationManager.GetTranslatedText(this, "MissingPreconsolidationStressRepairerDescription");
        }

        private static void CheckPreconditions(object subject, string property, string id)
        {
        }
    }
}
