/*
 * Holds the outcome of one assessment calculation, such as approval, factor of safety and a Z
 * value, and tells a property display what to show: Approved, FactorOfSafety and ZValue appear
 * only once Calculated is true, and no property is ever enabled.
 */
using System.ComponentModel;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;

namespace Quarovan.AssessmentMechanism
{
    public class AssessmentCalculationResult : IVisibleEnabled
    {
        [PropertyOrder(2, 1)]
        public bool Approved { get; set; }
        [PropertyOrder(2, 2)]
        [Clearable]
        [ReadOnly(true)]
        [Format("F3")]
        public double FactorOfSafety { get; set; }

        public bool Calculated { get; set; }

        #region Extra
        /// <summary>
        /// Names are matched as plain strings, so a renamed property falls to the default and stays
        /// visible; SubResult1 and SubResult2 are not listed and are always shown.
        /// </summary>
        public bool IsVisible(string property)
        {
            switch (property)
            {
                case "Approved":
                    return Calculated;
                case "FactorOfSafety":
                    return Calculated;
                case "ZValue":
                    return Calculated;
            }

            return true;
        }

        public bool IsEnabled(string property)
        {
            // Make everything always disabled
            return false;
        }
        #endregion  Extra
        
        [ReadOnly(true)]
        [Format("F3",true)]
        public double ZValue { get; set; }

        [ReadOnly(true)]
        [Format("F3", true)]
        public double SubResult1 { get; set; }

        [Format("F3", true)]
        [ReadOnly(true)]
        public double SubResult2 { get; set; }
    }
}
