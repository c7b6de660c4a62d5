/*
 * Collects the results of a slip-surface search: safety zones, all sliding curves, probabilistic
 * results, and rest and safe profiles. Whenever its stored zone is null or empty, CurrentZone
 * falls back to the first safety zone, or to Zone.Empty() when there are none. Its setter
 * publishes selection and change events through DataEventPublisher, and the two delete methods
 * publish deletions of drawn objects.
 */
using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using System.Linq;

namespace Quarovan.WTIStability
{
    [Serializable]
    public class SlidingModel : GeometryObject
    {
        /// <summary>
        /// The zone and curve lists are readonly and have no setter, so callers fill and clear them
        /// in place.
        /// </summary>
        private readonly List<Zone> safetyZones = new List<WTIStability.Zone>();

        private readonly List<SlidingCurve> slidingCurves = new List<SlidingCurve>();

        private List<ProbabilisticResult> probabilisticResults = new List<ProbabilisticResult>();

        private RestProfile restProfile = new RestProfile();

        private SafeProfile safeProfile = new SafeProfile();

        private Zone currentZone;

        [Impact(Impact.ValidType)]
        public Zone CurrentZone
        {
            get
            {
                if (currentZone == null || currentZone.IsEmpty)
                {
                    // The fallback is stored, so later reads return the same zone until it becomes
                    // empty again.
                    currentZone = SafetyZones.Count > 0 ? SafetyZones[0] : Zone.Empty();
                }
                return currentZone;
            }
            set
            {
                currentZone = value;
                // Reads the CurrentZone property rather than the field, so a null or empty value
                // is first replaced by the fallback zone, and that zone's curve is the one
                // selected.
                DataEventPublisher.SelectionChanged(CurrentZone.MinimumSafetyCurve); //set drawing
                DataEventPublisher.AfterChange(this, "CurrentZone");  // make datamodelview selection.
            }
        }

        public List<Zone> SafetyZones
        {get { return safetyZones; }}

        /// <summary>
        /// Holds circles and planes alike.
        /// </summary>
        public List<SlidingCurve> SlidingCurves
        {get { return slidingCurves; }}

        public List<ProbabilisticResult> ProbabilisticResults
        {
            get { return probabilisticResults; }
            set { probabilisticResults = value; }
        }

        public RestProfile RestProfile
        {
            get { return restProfile;}
            set { restProfile = value;}
        }

        public SafeProfile SafeProfile
        {get { return safeProfile;}
            set { safeProfile = value;}
        }

        public void DeleteDrawingObjects()
        {
            // Zones without a minimum safety curve are skipped.
            var safeCurves = safetyZones.Where(z => z.MinimumSafetyCurve != null).Select(c => c.MinimumSafetyCurve);
            foreach (var slidingCurve in safeCurves)
            {
                DataEventPublisher.Delete(slidingCurve);
            }
        }

        public void DeletePreviousDrawingObjects()
        {
            // Unlike DeleteDrawingObjects, this requests deletion by type rather than curve by
            // curve.
            DataEventPublisher.Delete(typeof(SlidingModel));
        }
        
    }
}
