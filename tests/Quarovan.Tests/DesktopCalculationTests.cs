using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Quarovan.Stability.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;
using Xunit;
using static Quarovan.Tests.MainFormTests;

namespace Quarovan.Tests
{
    public class DesktopCalculationTests
    {
        [Theory]
        [InlineData(CalculationModel.Bishop)]
        [InlineData(CalculationModel.Wti2014)]
        public void CalculateShowsTheCriticalCircleOfTheOpenedFile(CalculationModel calculationModel)
        {
            using (var program = new RunningProgram())
            {
                // The model belongs to the UI thread, so every change to it goes through Invoke.
                program.Ui(() => program.Model.CalculationModel = calculationModel);

                program.Calculate();

                Assert.Empty(program.MessageBoxes);
                // Both models give the same safety factor for the example file.
                Assert.Equal("Safety factor: 1.164", program.ResultLine());
                program.Ui(() =>
                {
                    SlidingCurve curve = program.Model.SlidingModel.CurrentZone.MinimumSafetyCurve;
                    Assert.IsType<SlidingCircle>(curve);
                    Assert.NotNull(program.MainForm.GeometryEditor.SpatialEditor.GetShape(curve));
                    Assert.Contains("1.164", program.PropertyPanel<SliceDialog>());
                    // One zone only: the zone selector stays hidden.
                    Assert.False(program.ToolBarItem<ToolStripComboBox>().Visible);

                    // A slice picked in the drawing shows its forces.
                    DataEventPublisher.SelectionChanged(curve.Slices[3]);
                    // Index 3 is the fourth slice, which the panel numbers from one.
                    Assert.Contains("Slice 4", program.PropertyPanel<SliceForcesDialog>());
                });
            }
        }

        [Fact]
        public void ClassicCalculationShowsTheStandInsRefusal()
        {
            using (var program = new RunningProgram())
            {
                program.Ui(() => program.Model.CalculationModel = CalculationModel.Classic);

                program.Calculate();

                Assert.Equal(new[] { "Run failed!" }, program.MessageBoxes);
                Assert.Equal("No results", program.ResultLine());
                Assert.Contains(LogManager.Messages, m => m.MessageType == LogMessageType.Error && m.Message.Contains("classic calculation engine"));
                // After a failed run the Calculate button must be usable again.
                Assert.True(program.Ui(() => program.ToolBarItem("Calculate").Enabled));
            }
        }

        [Theory]
        [InlineData(CalculationModel.Bishop)]
        [InlineData(CalculationModel.Wti2014)]
        public void ARunWithoutValidSlipCirclesShowsFailure(CalculationModel calculationModel)
        {
            using (var program = new RunningProgram())
            {
                program.Ui(() =>
                {
                    program.Model.CalculationModel = calculationModel;
                    // Tangent lines above the dike: no circle cuts the surface.
                    program.Model.SlipCircle.SlipCircleTangentLine.TangentLineZTop = 60;
                    program.Model.SlipCircle.SlipCircleTangentLine.TangentLineZBottom = 50;
                });

                program.Calculate();

                Assert.Equal(new[] { "Run failed!" }, program.MessageBoxes);
                Assert.Equal("No results", program.ResultLine());
            }
        }

        [Theory]
        [InlineData(CalculationModel.Bishop)]
        [InlineData(CalculationModel.Wti2014)]
        public void AbortEndsARun(CalculationModel calculationModel)
        {
            using (var program = new RunningProgram())
            {
                program.Ui(() =>
                {
                    program.Model.CalculationModel = calculationModel;
                    // The largest search the model allows: far longer than the test waits.
                    program.Model.SlipCircle.SlipCircleGrid.GridXNumber = 50;
                    program.Model.SlipCircle.SlipCircleGrid.GridZNumber = 50;
                    program.Model.SlipCircle.SlipCircleTangentLine.TangentLineNumber = 50;
                });
                program.Ui(() => program.ToolBarItem("Calculate").PerformClick());
                // Abort becomes enabled only once the run has started.
                Assert.True(SpinWait.SpinUntil(() => program.Ui(() => program.ToolBarItem("Abort").Enabled), TimeSpan.FromSeconds(30)));
                if (calculationModel == CalculationModel.Wti2014)
                {
                    // The console is well into its run when the user aborts.
                    Assert.True(SpinWait.SpinUntil(ConsoleRuns, TimeSpan.FromSeconds(30)));
                    // This gives the console an extra second of running before the abort.
                    Thread.Sleep(1000);
                }

                program.Ui(() => program.ToolBarItem("Abort").PerformClick());
                program.WaitForTheRunToEnd(TimeSpan.FromSeconds(10));

                Assert.Equal(new[] { "User Aborted!" }, program.MessageBoxes);
                Assert.Equal("No results", program.ResultLine());
                Assert.True(program.Ui(() => program.ToolBarItem("Calculate").Enabled));
                Assert.False(program.Ui(() => program.ToolBarItem("Abort").Enabled));
                // The abort must also end the console process, not just the desktop run.
                Assert.False(ConsoleRuns());
            }
        }

        /// <summary>
        /// Whether a console program started from this test's folder runs (Linux process list).
        /// </summary>
        private static bool ConsoleRuns()
        {
            string console = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WTIStability", "Quarovan.WTIStability.Console.exe");
            // Each process directory under /proc has a cmdline file. Directories without one, or
            // processes that exit meanwhile, raise an IOException and count as not matching.
            return System.IO.Directory.GetDirectories("/proc").Any(process =>
            {
                try
                {
                    return System.IO.File.ReadAllText(process + "/cmdline").Contains(console);
                }
                catch (System.IO.IOException)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// The desktop program with the console example opened (-rto keeps its calculation model), run
        /// on a thread of its own; the test drives it from the test thread.
        /// </summary>
        private sealed class RunningProgram : IDisposable
        {
            private readonly Thread thread;
            private Exception failure;

            public RunningProgram()
            {
                var shown = new ManualResetEventSlim();
                // The model comes from the load event's sender. A sender that is not a
                // StabilityModel leaves the last model in place.
                EventHandler<PublishEventArgs> loaded = (s, e) => Model = s as StabilityModel ?? Model;
                DataEventPublisher.OnLoaded += loaded;
                thread = new Thread(() =>
                {
                    EventHandler idle = null;
                    idle = (s, e) =>
                    {
                        // Idle fires again and again. The handler unhooks itself at the first
                        // visible main form, so the wait is released only once.
                        MainForm = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
                        if (MainForm != null)
                        {
                            Application.Idle -= idle;
                            shown.Set();
                        }
                    };
                    Application.Idle += idle;
                    try
                    {
                        Assembly.Load("Quarovan.MStab.Application").EntryPoint.Invoke(null, new object[] { new[] { "-rto", "dike.wti" } });
                    }
                    catch (Exception exception)
                    {
                        // A failed start also releases the wait, so the constructor reports the
                        // failure instead of waiting a full minute.
                        failure = exception;
                        shown.Set();
                    }
                });
                // Windows Forms needs a single-threaded apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                bool started = shown.Wait(TimeSpan.FromMinutes(1));
                // The handler is unhooked after start-up, so later loads during the test do not
                // replace Model.
                DataEventPublisher.OnLoaded -= loaded;
                Assert.True(started && failure == null, "The program did not start: " + failure);
            }

            public MainForm MainForm { get; private set; }

            public StabilityModel Model { get; private set; }

            /// <summary>
            /// The texts of the message boxes the program showed, closed by the test.
            /// </summary>
            public List<string> MessageBoxes { get; } = new List<string>();

            public T Ui<T>(Func<T> action)
            {
                // Invoke runs the call on the program's UI thread and blocks until it returns.
                return (T)MainForm.Invoke(action);
            }

            public void Ui(System.Action action)
            {
                MainForm.Invoke(action);
            }

            public void Calculate()
            {
                Ui(() => ToolBarItem("Calculate").PerformClick());
                // A run that takes longer than a minute fails the test.
                WaitForTheRunToEnd(TimeSpan.FromMinutes(1));
            }

            public void WaitForTheRunToEnd(TimeSpan timeout)
            {
                DateTime end = DateTime.Now + timeout;
                // While the run lasts, any message box is read and closed on each poll, and its
                // text is kept in the order the boxes showed.
                while (CalculationManager.Instance.IsRunning)
                {
                    // The deadline is checked before sleeping, so a run still going after the
                    // timeout fails with this message.
                    Assert.True(DateTime.Now < end, "The run did not end.");
                    Thread.Sleep(50);
                    Ui(() =>
                    {
                        // ToList takes a snapshot first, because closing a box changes
                        // Application.OpenForms during the loop.
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                        {
                            // The box's text is read from its private msgbox_text field.
                            MessageBoxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                            box.Close();
                        }
                    });
                }
            }

            public string ResultLine()
            {
                return Ui(() =>
                {
                    NavBarControl navigator = FindAll<NavBarControl>(MainForm.NavigatorControl).Single(n => n.Visible);
                    NavBarGroup group = navigator.Groups.Single(g => g.Caption == "Result");
                    // NavBarGroup's Links property is not public, so it is read by reflection.
                    var links = (List<NavBarItemLink>)typeof(NavBarGroup).GetProperty("Links", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(group);
                    // Single makes the test fail unless the Result group holds exactly one link.
                    return links.Single().Caption;
                });
            }

            public ToolStripItem ToolBarItem(string text)
            {
                // Single requires exactly one tool bar item with this text.
                return MainForm.ToolBar.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
            }

            public T ToolBarItem<T>() where T : ToolStripItem
            {
                return MainForm.ToolBar.Items.OfType<T>().Single();
            }

            /// <summary>
            /// The texts the property panel of the type shows; it must be on a tab.
            /// </summary>
            public List<string> PropertyPanel<T>() where T : Control
            {
                T panel = FindAll<T>(MainForm.DynamicPropertyControl).Single();
                return FindAll<Control>(panel).Where(c => c.Visible).Select(c => c.Text).ToList();
            }

            public void Dispose()
            {
                // MainForm is null when start-up failed. Otherwise closing the window ends the
                // program's message loop, so the thread can be joined.
                if (MainForm != null)
                {
                    Ui(() => MainForm.Close());
                }
                Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "The main window did not close.");
                if (failure != null)
                {
                    // This rethrows on the test thread and keeps the original stack trace.
                    ExceptionDispatchInfo.Capture(failure).Throw();
                }
            }
        }
    }
}
