using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Quarovan.Standard.EventPublisher;
using Xunit;

namespace Quarovan.Tests
{
    public class ConsoleTests
    {
        private static string RunConsole(params string[] args)
        {
            // Main is looked up whatever its visibility, so the console's entry point need not be
            // public.
            MethodInfo main = Assembly.Load("Quarovan.WTIStability.Console").GetType("Quarovan.WTIStability.Console.Program")
                                      .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Output is captured for the caller. The old writer is put back in the finally block
            // even when the program throws.
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException exception)
            {
                // The program's own exception is rethrown instead of the reflection wrapper, so
                // callers such as Assert.ThrowsAny see what the program threw.
                throw exception.InnerException;
            }
            finally
            {
                // The program stops the data events for its whole run; the other tests need them.
                DataEventPublisher.IsDataEventPublishStopped = false;
                Console.SetOut(console);
            }

            return output.ToString();
        }

        private static string CopyExample()
        {
            // Every test works on a fresh copy under a unique name, so runs never write to the
            // shipped example or to each other's files.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wti");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dike.wti"), file);
            return file;
        }

        [Fact]
        public void ConsoleCalculatesTheExampleDike()
        {
            string input = CopyExample();
            string output = input + ".out.wti";

            RunConsole(input, output);

            XElement result = XElement.Load(output);
            double factorOfSafety = (double) result.Element("FactorOfSafety");
            Assert.InRange(factorOfSafety, 0.8, 2.5);
            Assert.Equal("true", (string) result.Element("Calculated"));
            XElement circle = result.Element("Curve").Element("SlidingCircle");
            Assert.Equal(factorOfSafety, (double) circle.Element("SafetyFactor"));
            Assert.NotEmpty(circle.Element("Slices").Elements());
        }

        [Fact]
        public void ConsoleWithoutArgumentsPrintsTheUsageLine()
        {
            Assert.StartsWith("Usage: Quarovan.WTIStability.Console.exe InputFile.wti", RunConsole());
        }

        [Fact]
        public void FailingRunLeavesTheInputFileUnchanged()
        {
            string input = CopyExample();
            string broken = File.ReadAllText(input).Replace("<SurfaceLine2", "<Broken");
            File.WriteAllText(input, broken);

            // The broken surface line must make the run fail before anything is written back to
            // the input.
            Assert.ThrowsAny<Exception>(() => RunConsole(input));

            Assert.Equal(broken, File.ReadAllText(input));
        }
    }
}
