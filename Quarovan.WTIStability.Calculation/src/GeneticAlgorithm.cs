using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Mathematics;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Genetic algorithm on genes between 0 and 1 that minimises a fitness, driven by the
    /// population, generation, elite, cross-over and mutation settings and the seed of
    /// GeneticAlgorithmOptions.
    /// </summary>
    public class GeneticAlgorithm
    {
        private readonly GeneticAlgorithmOptions options;
        private readonly Random random;

        public GeneticAlgorithm(GeneticAlgorithmOptions options)
        {
            this.options = options;
            random = new Random(options.Seed);
        }

        /// <summary>
        /// Breeds the generations and returns the genes with the lowest fitness found.
        /// </summary>
        public double[] Minimize(int geneCount, Func<double[], double> fitness)
        {
            int populationCount = Math.Max(2, options.PopulationCount);
            var population = new List<Individual>();
            for (int i = 0; i < populationCount; i++)
            {
                double[] genes = Enumerable.Range(0, geneCount).Select(g => random.NextDouble()).ToArray();
                population.Add(new Individual(genes, fitness(genes)));
            }
            for (int generation = 0; generation < options.GenerationCount; generation++)
            {
                population = population.OrderBy(p => p.Fitness).ToList();
                var next = population.Take(Math.Min(options.EliteCount, populationCount)).ToList();
                while (next.Count < populationCount)
                {
                    double[] child = CrossOver(SelectParent(population), SelectParent(population));
                    if (random.NextDouble() < options.MutationRate)
                    {
                        Mutate(child);
                    }
                    next.Add(new Individual(child, fitness(child)));
                }
                population = next;
            }
            return population.OrderBy(p => p.Fitness).First().Genes;
        }

        /// <summary>
        /// The fitter of two individuals drawn at random.
        /// </summary>
        private double[] SelectParent(List<Individual> population)
        {
            Individual first = population[random.Next(population.Count)];
            Individual second = population[random.Next(population.Count)];
            return first.Fitness <= second.Fitness ? first.Genes : second.Genes;
        }

        /// <summary>
        /// Scattered (each gene from either parent), single point or double point cross-over, drawn
        /// by their fractions.
        /// </summary>
        private double[] CrossOver(double[] mother, double[] father)
        {
            int n = mother.Length;
            var child = new double[n];
            int kind = Draw(options.CrossOverScatterFraction, options.CrossOverSinglePointFraction, options.CrossOverDoublePointFraction);
            int first = random.Next(n + 1);
            int second = kind == 2 ? random.Next(n + 1) : n;
            if (second < first)
            {
                int swap = first;
                first = second;
                second = swap;
            }
            for (int i = 0; i < n; i++)
            {
                bool fromFather = kind == 0 ? random.NextDouble() < 0.5 : i >= first && i < second;
                child[i] = fromFather ? father[i] : mother[i];
            }
            return child;
        }

        /// <summary>
        /// Changes one gene by a jump to a new value, a creep of at most the creep reduction, or an
        /// inversion within its range, drawn by their fractions.
        /// </summary>
        private void Mutate(double[] genes)
        {
            int i = random.Next(genes.Length);
            switch (Draw(options.MutationJumpFraction, options.MutationCreepFraction, options.MutationInverseFraction))
            {
                case 0:
                    genes[i] = random.NextDouble();
                    break;
                case 1:
                    genes[i] = Math.Max(0, Math.Min(1, genes[i] + (2 * random.NextDouble() - 1) * options.MutationCreepReduction));
                    break;
                default:
                    genes[i] = 1 - genes[i];
                    break;
            }
        }

        /// <summary>
        /// Index of the kind drawn by the given fractions; the middle kind when all are zero.
        /// </summary>
        private int Draw(params double[] fractions)
        {
            double total = fractions.Sum();
            if (total <= 0)
            {
                return 1;
            }
            double draw = random.NextDouble() * total;
            for (int i = 0; i < fractions.Length - 1; i++)
            {
                draw -= fractions[i];
                if (draw < 0)
                {
                    return i;
                }
            }
            return fractions.Length - 1;
        }

        private class Individual
        {
            public Individual(double[] genes, double fitness)
            {
                Genes = genes;
                Fitness = fitness;
            }

            public double[] Genes { get; private set; }

            public double Fitness { get; private set; }
        }
    }
}
