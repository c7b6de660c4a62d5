using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using Quarovan.MStab;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;
using Xunit;

namespace Quarovan.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ProgramStartsTheMainWindowWithWhatThePluginsRegister()
        {
            RunProgram(new string[0], mainForm =>
            {
                Assert.Equal(new[] { "File", "Project", "Calculation", "Tools", "Help" }, mainForm.MenuBar.ItemLinks.Select(l => l.Item).OfType<BarSubItem>().Select(i => i.Caption));
                Assert.Equal(new[] { "Calculation", "Earthquake", "Reliability" },
                             mainForm.ProjectMenu.ItemLinks.Select(l => l.Item.Name).Where(n => n == "Calculation" || n == "Earthquake" || n == "Reliability"));
                // Four import entries are expected in the Import menu.
                Assert.Equal(4, mainForm.ImportMenu.ItemLinks.Count);
                Assert.False(mainForm.ExportMenu.ItemLinks.Single().Visible);
                Assert.Contains(mainForm.ToolsMenu.ItemLinks, l => l.Item.Caption == "Renumber");

                NavBarControl navigator = FindAll<NavBarControl>(mainForm.NavigatorControl).Single(n => n.Visible);
                Assert.Equal(new[] { "Project", "Model", "Soils", "Geometry", "Definitions", "Loads", "Result" }, navigator.Groups.Select(g => g.Caption));

                BarItem createLineLoad = EditorButton(mainForm, "Create line load");
                Assert.True(createLineLoad.Enabled);
                Assert.True(mainForm.GeometryEditor.SpatialEditor.AllowEditing);
            });
        }

        [Fact]
        public void SwitchesLeaveTheEditorReadOnlyAndOfferTheLocationExport()
        {
            // The window must still open even though the named file does not exist.
            RunProgram(new[] { "-V", "-rto", "no such file.dsx" }, mainForm =>
            {
                Assert.False(mainForm.GeometryEditor.SpatialEditor.AllowEditing);
                Assert.False(EditorButton(mainForm, "Create line load").Enabled);
                Assert.True(mainForm.ExportMenu.ItemLinks.Single().Visible);
                Assert.Equal("Quarovan MStab (BETA)", mainForm.Text);
            });
        }

        [Fact]
        public void PropertyPanelSwitchesFromAFocusedFieldToAnotherObject()
        {
            RunProgram(new string[0], mainForm =>
            {
                TextBox field = FindAll<TextBox>(mainForm.DynamicPropertyControl).First(t => t.Visible);
                field.Focus();
                Assert.True(field.Focused);
                // The selection changes while a field of the panel still has focus.
                DataEventPublisher.SelectionChanged(new Nail());
                Assert.Equal("Nail", FindAll<TabControl>(mainForm.DynamicPropertyControl).Single().SelectedTab.Text);
            });
        }

        [Fact]
        public void ClassFactoryCreatesTypesOfTheProgramsAssemblies()
        {
            Assert.IsType<Nail>(new ClassFactory().Create(typeof(Nail).FullName));
            // An unknown type name yields null rather than an exception.
            Assert.Null(new ClassFactory().Create("Quarovan.NoSuchType"));
        }

        private static BarItem EditorButton(MainForm mainForm, string caption)
        {
            return FindAll<Bar>(mainForm.GeometryEditor).Single().ItemLinks.Select(l => l.Item).Single(i => i.Caption == caption);
        }

        /// <summary>
        /// Runs the program's Main with the arguments on a thread of its own, checks its main window
        /// once it shows and closes it.
        /// </summary>
        internal static void RunProgram(string[] args, Action<MainForm> check)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                EventHandler idle = null;
                // Idle fires repeatedly. The handler waits for a visible main form, then unhooks
                // itself so the check runs only once.
                idle = (s, e) =>
                {
                    MainForm mainForm = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
                    if (mainForm == null)
                    {
                        return;
                    }
                    Application.Idle -= idle;
                    try
                    {
                        check(mainForm);
                    }
                    catch (Exception exception)
                    {
                        // A failed check is stored and rethrown on the test thread after the join.
                        // The window is still closed, so the thread ends.
                        failure = exception;
                    }
                    // Closing the main window ends the program's message loop, so Main returns and
                    // the thread finishes.
                    mainForm.Close();
                };
                Application.Idle += idle;
                Assembly program = Assembly.Load("Quarovan.MStab.Application");
                program.EntryPoint.Invoke(null, new object[] { args });
            });
            // Windows Forms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "The main window did not close.");
            if (failure != null)
            {
                // This keeps the original stack trace of the failed check.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// This is a depth-first search: each match comes before its own descendants, and the
        /// parent itself is never returned.
        /// </summary>
        internal static IEnumerable<T> FindAll<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T found in FindAll<T>(child))
                {
                    yield return found;
                }
            }
        }
    }
}
