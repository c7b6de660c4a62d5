using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quarovan.Geotechnics;
using Quarovan.MStab;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;
using Quarovan.WTIStability.IO;
using Xunit;

namespace Quarovan.Tests
{
    /// <summary>
    /// New, open and save, import and export, the report and the background validation of the
    /// desktop program, driven through its menus and file dialogs.
    /// </summary>
    public class ProjectFileTests
    {
        private const string Example = "dike.wti";

        [Theory]
        [InlineData(".dsx", 1)]
        [InlineData(".locx", 2)]
        [InlineData(".wti", 3)]
        [InlineData(".WTI", 3)]
        public void ProjectSavedAsTheFormatOpensWithTheSameModel(string extension, int filterIndex)
        {
            string fileName = TempFile(extension);
            RunProgram(new[] { Example }, mainForm =>
            {
                MStabProject saved = CurrentProject(mainForm);
                saved.Title1 = "Dike ring 7";
                string model = WTISerializer.Serialize(saved.Stability, true);

                ChooseFileInNextDialog(fileName, filterIndex);
                Click(mainForm, "File", "Save as...");
                ChooseFileInNextDialog(fileName, 1);
                Click(mainForm, "File", "Open...");

                MStabProject opened = CurrentProject(mainForm);
                Assert.NotSame(saved, opened);
                Assert.Equal(model, WTISerializer.Serialize(opened.Stability, true));
                // Only the project file holds the project's identification.
                Assert.Equal(extension == ".dsx" ? "Dike ring 7" : string.Empty, opened.Title1);
                Assert.EndsWith(Path.GetFileName(fileName), mainForm.Text);
            });
        }

        [Fact]
        public void NewReplacesTheProjectByOneWithTheDefaultSoils()
        {
            RunProgram(new[] { Example }, mainForm =>
            {
                MStabProject opened = CurrentProject(mainForm);
                Click(mainForm, "File", "New");

                MStabProject created = CurrentProject(mainForm);
                Assert.NotSame(opened, created);
                Assert.Empty(created.Geometry.Points);
                Assert.Equal(new[] { "Clay", "Peat", "Sand" }, created.SoilModel.Soils.Select(s => s.Name));
                Assert.Equal("Quarovan MStab (BETA)", mainForm.Text);
            });
        }

        [Fact]
        public void OpeningAClassicFileShowsTheRefusalOfTheClassicReader()
        {
            string fileName = TempFile(".sti");
            File.WriteAllText(fileName, "classic model");
            RunProgram(new[] { Example }, mainForm =>
            {
                MStabProject project = CurrentProject(mainForm);
                ChooseFileInNextDialog(fileName, 1);
                // The refusal reaches the command, which the program shows as an error message.
                Exception refusal = Assert.ThrowsAny<Exception>(() => Click(mainForm, "File", "Open..."));

                Assert.Contains("classic .sti reader is not part of this build", (refusal.InnerException ?? refusal).Message);
                Assert.Same(project, CurrentProject(mainForm));
                LogMessage message = Assert.Single(LogManager.Messages);
                Assert.Equal(LogMessageType.Error, message.MessageType);
                Assert.Contains("classic .sti reader is not part of this build", message.Message);
            });
        }

        [Fact]
        public void ImportedStressCurvesAreAddedWithTheirPoints()
        {
            string fileName = TempFile(".dat");
            File.WriteAllText(fileName, "# sigma tau [mean [characteristic]]\nClay test\n0 5\n100 45 40 35\n\nPeat test\n0;2\n50;12\n");
            RunProgram(new[] { Example }, mainForm =>
            {
                StabilityModel model = CurrentProject(mainForm).Stability;
                int count = model.StressCurves.Count;

                ChooseFileInNextDialog(fileName, 1);
                Click(mainForm, "File", "Import", "Stress curves");

                Assert.Equal(new[] { "Clay test", "Peat test" }, model.StressCurves.Skip(count).Select(c => c.Name));
                SigmaTau first = model.StressCurves[count].SigmaTaus[0];
                SigmaTau second = model.StressCurves[count].SigmaTaus[1];
                Assert.Equal(new[] { 0, 5, 5, 5.0 }, new[] { first.Sigma, first.Tau, first.TauMean, first.TauCharacteristic });
                Assert.Equal(new[] { 100, 45, 40, 35.0 }, new[] { second.Sigma, second.Tau, second.TauMean, second.TauCharacteristic });
                Assert.Equal(new[] { 50, 12.0 }, new[] { model.StressCurves[count + 1].SigmaTaus[1].Sigma, model.StressCurves[count + 1].SigmaTaus[1].Tau });
            });
        }

        [Fact]
        public void ImportedSoilsAreAddedUnlessTheirNameIsTaken()
        {
            string fileName = TempFile(".soil");
            RunProgram(new[] { Example }, mainForm =>
            {
                SoilModel soilModel = CurrentProject(mainForm).SoilModel;
                Soil existing = soilModel.Soils[0];
                double existingWeight = existing.AbovePhreaticLevel;
                File.WriteAllText(fileName,
                    "<SoilList>\n  <Soils>\n" +
                    "    <Soil><Name>Organic clay</Name><AbovePhreaticLevel>14</AbovePhreaticLevel><Cohesion>3</Cohesion><FrictionAngle>22</FrictionAngle></Soil>\n" +
                    "    <Soil><Name>" + existing.Name + "</Name><AbovePhreaticLevel>99</AbovePhreaticLevel></Soil>\n" +
                    "  </Soils>\n</SoilList>\n");
                int count = soilModel.Soils.Count;

                ChooseFileInNextDialog(fileName, 1);
                Click(mainForm, "File", "Import", "Soils");

                Soil imported = Assert.Single(soilModel.Soils.Skip(count));
                Assert.Equal("Organic clay", imported.Name);
                Assert.Equal(new[] { 14, 3, 22.0 }, new[] { imported.AbovePhreaticLevel, imported.Cohesion, imported.FrictionAngle });
                Assert.Equal(existingWeight, existing.AbovePhreaticLevel);
            });
        }

        [Fact]
        public void ExportedLocationHoldsTheModelAndItsSettings()
        {
            string fileName = TempFile(".locx");
            RunProgram(new[] { "-rto", Example }, mainForm =>
            {
                StabilityModel model = CurrentProject(mainForm).Stability;
                model.MaximumSliceWidth = 0.75;
                model.SlipPlaneConstraints.SlipPlaneMinDepth = 1.5;

                ChooseFileInNextDialog(fileName, 1);
                Click(mainForm, "File", "Export", "Location");

                StabilityDikeLocationInfo location = null;
                DataEventPublisher.InvokeWithoutPublishingEvents(() => location = (StabilityDikeLocationInfo)new XmlDeserializer().XmlDeserialize(fileName, typeof(StabilityDikeLocationInfo), new ClassFactory()));
                Assert.Equal(WTISerializer.Serialize(model, true), WTISerializer.Serialize(location.StabilityModel, true));
                Assert.Equal(0.75, location.Settings.MaximumSlideWidth);
                Assert.Equal(1.5, location.Settings.MinimalPlaneDepth);
                Assert.Equal(model.SurfaceLine2.Geometry.Points.Count, location.SurfaceLine.Points.Count);
            });
        }

        [Fact]
        public void ReportShowsTheTitleAndTheSafetyFactorOfTheProject()
        {
            var application = new MStabApplication { ReloadModels = () => { } };
            application.OpenStabProject(Example);
            var slidingModel = new SlidingModel();
            slidingModel.SafetyZones.Add(new Zone { MinimumSafetyCurve = new SlidingCircle { SafetyFactor = 1.234 } });
            application.MStabProjects.Stability.SlidingModel = slidingModel;
            string fileName = TempFile(".dsx");
            application.SaveStabProject(fileName, application.MStabProjects);

            RunProgram(new[] { fileName }, mainForm =>
            {
                CurrentProject(mainForm).Title1 = "Dike ring 7, section 12";
                TabPage report = FindPage(mainForm, "Report");
                ((TabControl)report.Parent).SelectedTab = report;

                string[] lines = MainFormTests.FindAll<Label>(mainForm.DynamicReportControl).Select(l => l.Text).ToArray();
                Assert.Equal("Dike ring 7, section 12", lines[0]);
                Assert.Contains("SafetyFactor: 1.234", lines);
            });
        }

        [Fact]
        public void CalculateIsDisabledWhileTheModelIsInvalid()
        {
            RunProgram(new[] { Example }, mainForm =>
            {
                StabilityModel model = CurrentProject(mainForm).Stability;
                ToolStripItem calculate = mainForm.ToolBar.Items.Cast<ToolStripItem>().Single(i => i.Text == "Calculate");
                Assert.True(calculate.Enabled);

                model.MaximumSliceWidth = 0;
                for (int i = 0; i < 100; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                WaitUntil(() => !calculate.Enabled);
                Assert.Contains(RealTimeBackgroundValidator.ValidationResults, r => r.Text.Contains("MaximumSliceWidth"));
                Assert.False(mainForm.IsEnabled("ExecuteCalculationCommand"));

                model.MaximumSliceWidth = 1;
                WaitUntil(() => calculate.Enabled);
            });
        }

        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "quarovan-" + Guid.NewGuid().ToString("N") + extension);
        }

        private static void RunProgram(string[] args, Action<MainForm> check)
        {
            LogManager.Messages = null;
            MainFormTests.RunProgram(args, check);
        }

        private static MStabProject CurrentProject(MainForm mainForm)
        {
            return (MStabProject)typeof(MainForm).GetField("project", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainForm);
        }

        private static TabPage FindPage(MainForm mainForm, string caption)
        {
            return MainFormTests.FindAll<TabPage>(mainForm).Single(p => p.Text == caption);
        }

        /// <summary>
        /// Clicks the menu item that the captions lead to from the menu bar.
        /// </summary>
        private static void Click(MainForm mainForm, params string[] captions)
        {
            ToolStripItemCollection items = mainForm.MenuBar.Items;
            ToolStripItem item = null;
            foreach (string caption in captions)
            {
                item = items.Cast<ToolStripItem>().Single(i => i.Text == caption);
                items = item is ToolStripDropDownItem ? ((ToolStripDropDownItem)item).DropDownItems : null;
            }
            item.PerformClick();
        }

        /// <summary>
        /// Answers the next file dialog with the file and the filter of the index (from 1), as a user
        /// would type and choose them.
        /// </summary>
        private static void ChooseFileInNextDialog(string fileName, int filterIndex)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !(f is MainForm));
                if (dialog == null)
                {
                    return;
                }
                timer.Dispose();
                ComboBox[] boxes = MainFormTests.FindAll<ComboBox>(dialog).Where(c => c.GetType() == typeof(ComboBox)).ToArray();
                boxes.Single(c => c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = filterIndex - 1;
                boxes.Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        private static void WaitUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "The condition was not met in time.");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}

