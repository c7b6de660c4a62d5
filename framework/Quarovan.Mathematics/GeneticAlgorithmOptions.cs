using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.Mathematics
{
    /// <summary>
    /// The settings of the genetic algorithm that searches for the critical slip plane.
    /// </summary>
    public class GeneticAlgorithmOptions
    {
        private int populationCount = 60;
        private int generationCount = 50;
        private int eliteCount = 2;
        private double crossOverScatterFraction = 0.0;
        private double crossOverSinglePointFraction = 0.7;
        private double crossOverDoublePointFraction = 0.3;
        private double mutationRate = 0.1;
        private double mutationJumpFraction = 0.0;
        private double mutationCreepFraction = 0.9;
        private double mutationInverseFraction = 0.1;
        private double mutationCreepReduction = 0.05;
        private int seed = 1;

        /// <summary>
        /// The number of individuals in each generation.
        /// </summary>
        [Minimum(2)]
        [Maximum(10000)]
        public int PopulationCount
        {
            get { return populationCount; }
            set { this.SetAndNotify(out populationCount, value, o => o.PopulationCount); }
        }

        /// <summary>
        /// The number of generations that are bred.
        /// </summary>
        [Minimum(1)]
        [Maximum(10000)]
        public int GenerationCount
        {
            get { return generationCount; }
            set { this.SetAndNotify(out generationCount, value, o => o.GenerationCount); }
        }

        /// <summary>
        /// The number of best individuals copied unchanged into the next generation.
        /// </summary>
        [Minimum(0)]
        [Maximum(10000)]
        public int EliteCount
        {
            get { return eliteCount; }
            set { this.SetAndNotify(out eliteCount, value, o => o.EliteCount); }
        }

        /// <summary>
        /// Fractions of the children made by scattered, single point and double point cross-over.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(1.0)]
        public double CrossOverScatterFraction
        {
            get { return crossOverScatterFraction; }
            set { this.SetAndNotify(out crossOverScatterFraction, value, o => o.CrossOverScatterFraction); }
        }

        [Minimum(0.0)]
        [Maximum(1.0)]
        public double CrossOverSinglePointFraction
        {
            get { return crossOverSinglePointFraction; }
            set { this.SetAndNotify(out crossOverSinglePointFraction, value, o => o.CrossOverSinglePointFraction); }
        }

        [Minimum(0.0)]
        [Maximum(1.0)]
        public double CrossOverDoublePointFraction
        {
            get { return crossOverDoublePointFraction; }
            set { this.SetAndNotify(out crossOverDoublePointFraction, value, o => o.CrossOverDoublePointFraction); }
        }

        /// <summary>
        /// The chance that a child is mutated.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(1.0)]
        public double MutationRate
        {
            get { return mutationRate; }
            set { this.SetAndNotify(out mutationRate, value, o => o.MutationRate); }
        }

        /// <summary>
        /// Fractions of the mutations that jump, creep or invert.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(1.0)]
        public double MutationJumpFraction
        {
            get { return mutationJumpFraction; }
            set { this.SetAndNotify(out mutationJumpFraction, value, o => o.MutationJumpFraction); }
        }

        [Minimum(0.0)]
        [Maximum(1.0)]
        public double MutationCreepFraction
        {
            get { return mutationCreepFraction; }
            set { this.SetAndNotify(out mutationCreepFraction, value, o => o.MutationCreepFraction); }
        }

        [Minimum(0.0)]
        [Maximum(1.0)]
        public double MutationInverseFraction
        {
            get { return mutationInverseFraction; }
            set { this.SetAndNotify(out mutationInverseFraction, value, o => o.MutationInverseFraction); }
        }

        /// <summary>
        /// The fraction of the parameter range over which a creep mutation moves.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(1.0)]
        public double MutationCreepReduction
        {
            get { return mutationCreepReduction; }
            set { this.SetAndNotify(out mutationCreepReduction, value, o => o.MutationCreepReduction); }
        }

        /// <summary>
        /// The seed of the random generator; the same seed repeats the same search.
        /// </summary>
        [Minimum(0)]
        public int Seed
        {
            get { return seed; }
            set { this.SetAndNotify(out seed, value, o => o.Seed); }
        }
    }
}
