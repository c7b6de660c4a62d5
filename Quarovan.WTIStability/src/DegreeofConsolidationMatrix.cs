using System.Collections.Generic;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The degrees of consolidation of the soil layers (consolidated) due to the consolidation load,
    /// the earthquake and the layers above them (consolidators).
    /// </summary>
    public class DegreeofConsolidationMatrix
    {
        private readonly List<object> consolidators = new List<object>();
        private readonly List<object> consolidated = new List<object>();
        private readonly List<ConsolidationValue> consolidationValues = new List<ConsolidationValue>();
        private bool useUnderOverPressureabovephreaticLine;

        public List<object> Consolidators
        {
            get { return consolidators; }
        }

        public List<object> Consolidated
        {
            get { return consolidated; }
        }

        /// <summary>
        /// The stored degrees, one per consolidator and consolidated pair that has been set.
        /// </summary>
        public List<ConsolidationValue> ConsolidationValues
        {
            get { return consolidationValues; }
        }

        /// <summary>
        /// Whether excess pore pressures are also applied above the phreatic line.
        /// </summary>
        public bool UseUnderOverPressureabovephreaticLine
        {
            get { return useUnderOverPressureabovephreaticLine; }
            set { this.SetAndNotify(out useUnderOverPressureabovephreaticLine, value, m => m.UseUnderOverPressureabovephreaticLine); }
        }

        /// <summary>
        /// The degree of consolidation [%] of the consolidated object under the consolidator; a
        /// pair without a stored value counts as fully consolidated (100).
        /// </summary>
        public ConsolidationValue GetConsolidationValue(object consolidator, object consolidated)
        {
            foreach (ConsolidationValue consolidationValue in consolidationValues)
            {
                if (ReferenceEquals(consolidationValue.Consolidator, consolidator) &&
                    ReferenceEquals(consolidationValue.Consolidated, consolidated))
                {
                    return consolidationValue;
                }
            }
            return new ConsolidationValue { Consolidator = consolidator, Consolidated = consolidated };
        }

        /// <summary>
        /// The degree of consolidation [%] of the pair, 100 when none is stored.
        /// </summary>
        public double GetConsolidation(object consolidator, object consolidated)
        {
            return GetConsolidationValue(consolidator, consolidated).Value;
        }

        /// <summary>
        /// The stored degrees of consolidation of every consolidated object under the consolidator,
        /// in the order of <see cref="Consolidated"/>; a missing pair is stored first at 100, so
        /// edits of the returned values are kept. Empty without a consolidator.
        /// </summary>
        public List<ConsolidationValue> GetConsolidatedList(object consolidator)
        {
            var list = new List<ConsolidationValue>();
            if (consolidator == null)
            {
                return list;
            }
            foreach (object item in consolidated)
            {
                ConsolidationValue value = GetConsolidationValue(consolidator, item);
                if (!consolidationValues.Contains(value))
                {
                    consolidationValues.Add(value);
                }
                list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// Stores the degree of consolidation of a pair, replacing an earlier value of the same pair.
        /// A pair with a missing side (for example a layer that no longer exists) is not stored.
        /// </summary>
        public void SetConsolidation(object consolidator, object consolidated, double value)
        {
            if (consolidator == null || consolidated == null)
            {
                return;
            }

            foreach (ConsolidationValue consolidationValue in consolidationValues)
            {
                if (ReferenceEquals(consolidationValue.Consolidator, consolidator) &&
                    ReferenceEquals(consolidationValue.Consolidated, consolidated))
                {
                    consolidationValue.Value = value;
                    return;
                }
            }

            consolidationValues.Add(new ConsolidationValue
                                        {
                                            Consolidator = consolidator,
                                            Consolidated = consolidated,
                                            Value = value
                                        });
        }
    }
}
