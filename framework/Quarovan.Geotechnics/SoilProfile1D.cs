using System;
using System.Collections.Generic;
using System.Linq;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A vertical soil column. The aquifers are found in runs of adjacent aquifer layers
    /// (clusters): the bottom aquifer is the deepest cluster, an in-between aquifer is a cluster
    /// higher up with a non-aquifer layer above and below it.
    /// </summary>
    public class SoilProfile1D : SoilProfile
    {
        private readonly List<SoilLayer1D> layers = new List<SoilLayer1D>();

        public List<SoilLayer1D> Layers
        {
            get { return layers; }
        }

        public int LayerCount
        {
            get { return layers.Count; }
        }

        /// <summary>
        /// The level of the highest layer top; NaN without layers.
        /// </summary>
        public double TopLevel
        {
            get { return layers.Count == 0 ? double.NaN : layers.Max(l => l.TopLevel); }
        }

        /// <summary>
        /// The top layer of the deepest aquifer cluster.
        /// </summary>
        public SoilLayer1D BottomAquiferLayer
        {
            get
            {
                List<SoilLayer1D[]> clusters = GetAquiferClusters();
                return clusters.Count == 0 ? null : clusters[clusters.Count - 1][0];
            }
        }

        /// <summary>
        /// The top layer of the highest aquifer cluster.
        /// </summary>
        public SoilLayer1D TopAquiferLayer
        {
            get
            {
                List<SoilLayer1D[]> clusters = GetAquiferClusters();
                return clusters.Count == 0 ? null : clusters[0][0];
            }
        }

        /// <summary>
        /// The top layer of the highest in-between aquifer cluster.
        /// </summary>
        public SoilLayer1D InBetweenAquiferLayer
        {
            get
            {
                SoilLayer1D[] cluster = GetInBetweenAquiferCluster();
                return cluster == null ? null : cluster[0];
            }
        }

        /// <summary>
        /// The bottom layer of the cluster that <see cref="InBetweenAquiferLayer"/> tops.
        /// </summary>
        public SoilLayer1D BottomLayerOfInBetweenAquiferCluster
        {
            get
            {
                SoilLayer1D[] cluster = GetInBetweenAquiferCluster();
                return cluster == null ? null : cluster[cluster.Length - 1];
            }
        }

        /// <summary>
        /// The aquifer layers from the top down.
        /// </summary>
        public IList<SoilLayer1D> GetAquiferLayers()
        {
            return GetLayersFromTop().Where(l => l.IsAquifer).ToList();
        }

        /// <summary>
        /// The total vertical stress at level: the weight of the soil between the top of the
        /// profile and level (unit weight above or below the phreatic level), plus the weight of
        /// free water standing above the top.
        /// </summary>
        public double GetTotalPressure(double level, double phreaticLevel, double unitWeightWater)
        {
            return GetTotalPressure(TopLevel, level, phreaticLevel, unitWeightWater, false);
        }

        internal double GetTotalPressure(double surfaceLevel, double level, double phreaticLevel, double unitWeightWater, bool useDryUnitWeight)
        {
            double top = Math.Min(surfaceLevel, TopLevel);
            double pressure = 0.0;
            foreach (SoilLayer1D layer in layers)
            {
                double segmentTop = Math.Min(layer.TopLevel, top);
                double segmentBottom = Math.Max(layer.BottomLevel, level);
                if (segmentTop <= segmentBottom || layer.Soil == null)
                {
                    continue;
                }
                double dryHeight = Math.Max(0.0, segmentTop - Math.Max(segmentBottom, phreaticLevel));
                double wetHeight = Math.Max(0.0, Math.Min(segmentTop, phreaticLevel) - segmentBottom);
                double unitWeightAbove = useDryUnitWeight && !double.IsNaN(layer.Soil.DryUnitWeight)
                                             ? layer.Soil.DryUnitWeight
                                             : layer.Soil.AbovePhreaticLevel;
                pressure += dryHeight * unitWeightAbove + wetHeight * layer.Soil.BelowPhreaticLevel;
            }
            if (phreaticLevel > surfaceLevel)
            {
                pressure += (phreaticLevel - surfaceLevel) * unitWeightWater;
            }
            return pressure;
        }

        private List<SoilLayer1D> GetLayersFromTop()
        {
            return layers.OrderByDescending(l => l.TopLevel).ToList();
        }

        private List<SoilLayer1D[]> GetAquiferClusters()
        {
            var clusters = new List<SoilLayer1D[]>();
            var current = new List<SoilLayer1D>();
            foreach (SoilLayer1D layer in GetLayersFromTop())
            {
                if (layer.IsAquifer)
                {
                    current.Add(layer);
                }
                else if (current.Count > 0)
                {
                    clusters.Add(current.ToArray());
                    current.Clear();
                }
            }
            if (current.Count > 0)
            {
                clusters.Add(current.ToArray());
            }
            return clusters;
        }

        private SoilLayer1D[] GetInBetweenAquiferCluster()
        {
            List<SoilLayer1D[]> clusters = GetAquiferClusters();
            SoilLayer1D topLayer = layers.Count == 0 ? null : GetLayersFromTop()[0];
            for (int i = 0; i < clusters.Count - 1; i++)
            {
                if (clusters[i][0] != topLayer)
                {
                    return clusters[i];
                }
            }
            return null;
        }
    }
}
