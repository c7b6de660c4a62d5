/*
 * Command-line entry point that reads a WTI input file, runs a deterministic stability calculation
 * on its text, and writes the result text to the output path, which defaults to the input file.
 */
using System.IO;
using Quarovan.Standard.EventPublisher;
using Quarovan.WTIStability.Calculation.Wrapper;

namespace Quarovan.WTIStability.Console
{
    class Program
    {
        static void Main(string[] args)
        {
            // With no arguments only usage is printed; no file is read or written.
            if (args.Length == 0)
            {
                System.Console.WriteLine("Usage: Quarovan.WTIStability.Console.exe InputFile.wti [OutputFile.wti]");
                return;
            }

            string inputFile = args[0];
            string outputFile = args.Length > 1 ? args[1] : args[0];

            string inputContents = File.ReadAllText(inputFile);
            
            // This static flag is set before the calculation is created, so it already holds
            // during construction and the run.
            DataEventPublisher.IsDataEventPublishStopped = true;

            var calculation = new WTIStabilityCalculation();
            calculation.InitializeForDeterministic(inputContents);
            string outputContents = calculation.Run();
            
            File.WriteAllText(outputFile, outputContents);
        }
    }
}
