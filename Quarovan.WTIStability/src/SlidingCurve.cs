/*
 * Represents a slip surface as an ordered list of slices, together with its end points, safety
 * factor, maximum slice width and geotextile results. Slices is a DelegatedList whose add hook
 * points each added slice back at this curve. SetSliceIndices sorts the slices and numbers them
 * from zero. UpdatePhiInSlices and UpdateCohesionInSlices then overwrite values at chosen
 * positions, so run the sort first if the positions come from Index. The stress mode is static and
 * shared by every curve.
 */
using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Standard.Data;
using Quarovan.Standard.Extensions;
using Quarovan.Geotechnics;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using System.Xml.Serialization;

namespace Quarovan.WTIStability
{
    public class SlidingCurve : GeometryObject
    {
        /// <summary>
        /// Static, so setting CurrentStressMode on any curve changes it for all curves in the
        /// process.
        /// </summary>
        private static StressMode currentStressMode = StressMode.EffectiveStress;
        private GeometryPoint leftPoint;
        private double maximumSliceWidth;
        private GeometryPoint rightPoint;
        private double safetyFactor;
        private readonly DelegatedList<Slice> slices = new DelegatedList<Slice>();
        private List<GeotextileResults> geotextileResults = new List<GeotextileResults>();

        public SlidingCurve()
        {
            // Wires AddSlice as the list's add hook, so a slice added through Slices gets its
            // SlidingCurve back-reference set.
            slices.AddMethod = new SingleArgumentDelegate<Slice>(AddSlice);
        }

        [XmlIgnore]
        public static StressMode CurrentStressMode { get { return currentStressMode; } set { currentStressMode = value; } }

        public double SafetyFactor
        {
            get { return safetyFactor; }
            set { safetyFactor = value; }
        }

        public IList<Slice> Slices { get { return slices; } }

        /// <summary>
        /// Returns the live list itself; there is no setter, so callers add results to this one
        /// list.
        /// </summary>
        public List<GeotextileResults> GeotextileResults {
            get { return geotextileResults; }
        }

        public GeometryPoint LeftPoint {
            get { 
                return leftPoint; 
            }
            set { leftPoint = value; }
        }
        
        public GeometryPoint RightPoint {
            get { return rightPoint; }
            set { rightPoint = value; }
        }

        public double MaximumSliceWidth {
            get { return maximumSliceWidth; }
            set
            {
                // The Before and After events bracket the assignment, so listeners see the old
                // value first and the new value after.
                DataEventPublisher.BeforeChange(this, "MaximumSliceWidth");
                maximumSliceWidth = value;
                DataEventPublisher.AfterChange(this, "MaximumSliceWidth");
            }

        }

        #region General Slope Functions
        /// <summary>
        /// To Set the SliceIndexes
        /// </summary>
        public void SetSliceIndices()
        {
            // The order comes from Slice's own comparison; positions change here, so indices
            // gathered earlier may point at other slices afterwards.
            Slices.Sort();
            for (var i = 0; i < Slices.Count; i++)
            {
                Slices[i].Index = i;
            }
        }

        /// <summary>
        /// To update The Angle of internal Friction in Slices property
        /// </summary>
        /// <param name="aNewValue">Friction Angle</param>
        /// <param name="SliceIndexes">List of Indexes that will be changed </param>
        public void UpdatePhiInSlices(double aNewValue, List<int> SliceIndexes)
        {
            // Positions are list positions, not Index values. For example, {0, 2} sets Phi on the
            // first and third slices, and a repeated position simply writes the same value again.
            for (var i = 0; i < SliceIndexes.Count; i++)
            {
                // Null entries are skipped rather than given a value.
                if (Slices[SliceIndexes[i]] != null)
                {
                    Slices[SliceIndexes[i]].Phi = aNewValue;
                }
            }
        }

        /// <summary>
        /// To Update the cohesive in Slices Class 
        /// </summary>
        /// <param name="aNewValue">New Cohesive Value</param>
        /// <param name="SliceIndexes">List of Indexes that will be changed </param>
        public void UpdateCohesionInSlices(double aNewValue, List<int> SliceIndexes)
        {
            for (var i = 0; i < SliceIndexes.Count; i++)
            {
                if (Slices[SliceIndexes[i]] != null)
                {
                    // Same traversal as UpdatePhiInSlices, writing Cohesion instead of Phi.
                    Slices[SliceIndexes[i]].Cohesion = aNewValue;
                }
            }
        }
        #endregion

        private void AddSlice(Slice slice)
        {
            // Sets the back-reference that lets a slice reach its curve.
            slice.SlidingCurve = this;
        }
    }
}
