// Stands in for the native classic reader of .sti model files: it holds the reader's records but reads no file.
using System;

namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// The records the classic reader fills from an opened .sti file.
    /// </summary>
    public static class ClassicMStabFunctionDefinitions
    {
        /// <summary>
        /// Requested number of slices of a circle.
        /// </summary>
        public class MStabRequestedCircleSlices
        {
            public int StriveCircle;
        }

        /// <summary>
        /// Requested number of slices of an uplift plane.
        /// </summary>
        public class MStabRequestedLiftSlices
        {
            public int striveLift;
        }

        /// <summary>
        /// Requested number of slices of a Spencer plane.
        /// </summary>
        public class MStabRequestedSpencerSlices
        {
            public int striveSpencer;
        }

        /// <summary>
        /// Minimal depth a slip circle must reach.
        /// </summary>
        public class MStabMinimalRequiredCircleDepth
        {
            public double minimalRequiredDepth;
        }

        /// <summary>
        /// Safety factor the iteration starts from.
        /// </summary>
        public class MStabStartValueSafetyFactor
        {
            public double startValueSafetyFactor;
        }

        /// <summary>
        /// Reduction factors of the zone plot.
        /// </summary>
        public class MStabNewZonePlotData
        {
            public double remoldingFactor;
            public double schematizationFactor;
        }

        /// <summary>
        /// Model codes and switches of the file.
        /// </summary>
        public class MStabModel
        {
            public int calcType;
            public int defaulStrength;
            public bool zonePlot;
            public bool nails;
            public bool probabilistic;
            public bool geoTextile;
            public int defaultInputValues;
            public bool globalMeasurements;
        }

        /// <summary>
        /// Calculation options of the file.
        /// </summary>
        public class MStabCalculationOptions
        {
            public bool moveCalcGridOn;
            public int searchAlgorithm;
            public int probCalculationType;
        }

        /// <summary>
        /// Settings of the genetic search.
        /// </summary>
        public class MStabGeneticAlgorithmOptions
        {
            public int populationCount;
            public int eliteCount;
            public int generationCount;
            public double crossOverScatterFraction;
            public double crossOverSinglePointFraction;
            public double crossOverDoublePointFraction;
            public double mutationJumpFraction;
            public double mutationCreepFraction;
            public double mutationInverseFraction;
            public double mutationRate;
            public double mutationCreepReduction;
        }
    }

    /// <summary>
    /// Opens a classic .sti file and hands out its records by handle. The native reader is not part
    /// of this build, so opening a file fails with a NotSupportedException and no handle is ever
    /// valid.
    /// </summary>
    public static class GetClassicMStab
    {
        public static int OpenClassicMStab(string fileName)
        {
            throw NotAvailable();
        }

        public static void GetClassicRequestedCircleSlices(int handle, ref ClassicMStabFunctionDefinitions.MStabRequestedCircleSlices record)
        {
            throw NotAvailable();
        }

        public static void GetClassicRequestedLiftSlices(int handle, ref ClassicMStabFunctionDefinitions.MStabRequestedLiftSlices record)
        {
            throw NotAvailable();
        }

        public static void GetClassicRequestedSpencerSlices(int handle, ref ClassicMStabFunctionDefinitions.MStabRequestedSpencerSlices record)
        {
            throw NotAvailable();
        }

        public static void GetClassicMinimumRequiredCircleDepth(int handle, ref ClassicMStabFunctionDefinitions.MStabMinimalRequiredCircleDepth record)
        {
            throw NotAvailable();
        }

        public static void GetClassicStartSafetyFactor(int handle, ref ClassicMStabFunctionDefinitions.MStabStartValueSafetyFactor record)
        {
            throw NotAvailable();
        }

        public static void GetClassicPlotData(int handle, ref ClassicMStabFunctionDefinitions.MStabNewZonePlotData record)
        {
            throw NotAvailable();
        }

        public static void GetClassicModel(int handle, ref ClassicMStabFunctionDefinitions.MStabModel record)
        {
            throw NotAvailable();
        }

        public static void GetClassicCalculationOptions(int handle, ref ClassicMStabFunctionDefinitions.MStabCalculationOptions record)
        {
            throw NotAvailable();
        }

        public static void GetClassicGeneticAlgorithmOptions(int handle, ref ClassicMStabFunctionDefinitions.MStabGeneticAlgorithmOptions record)
        {
            throw NotAvailable();
        }

        private static NotSupportedException NotAvailable()
        {
            return new NotSupportedException("The classic .sti reader is not part of this build; open the model as .dsx or .wti.");
        }
    }
}
