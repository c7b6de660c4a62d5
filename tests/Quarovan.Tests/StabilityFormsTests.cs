using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;
using Quarovan.Mathematics;
using Quarovan.MStab;
using Quarovan.Stability.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;
using Xunit;
using static Quarovan.Tests.MainFormTests;

namespace Quarovan.Tests
{
    public class StabilityFormsTests
    {
        [Fact]
        public void PanelsThatStabilityPluginRegistersShowTheSelectedObject()
        {
            using (var mainForm = new MainForm(typeof(ProgramInfo), null, false))
            {
                new StabilityPlugin().Configure(mainForm);
                var model = new StabilityModel { ModelOption = ModelOptions.UpliftVan, MaximumSliceWidth = 1.75 };
                model.GeneticAlgorithmOptions.PopulationCount = 60;
                model.SlipCircle.SlipCircleGrid.GridXLeft = 3.25;
                model.Earthquake.HorQuakeFact = 0.15;
                model.SlipPlaneConstraints.SlipPlaneMinDepth = 2.5;
                DataEventPublisher.Loaded(model);

                List<Control> modelTabs = Select(mainForm, model);
                Assert.Equal(new[] { "Model", "Sliding curve", "Genetic algorithm" }, modelTabs.Select(c => c.Name));
                Assert.True(FindAll<CheckEdit>(modelTabs[0]).Single(c => c.Text == "Uplift Van").Checked);
                Assert.Contains("1.75", Numbers(modelTabs[1]));
                Assert.Contains("60", Numbers(modelTabs[2]));

                Assert.Contains("12.5", Numbers(Select(mainForm, new LineLoad { X = 12.5 }).Single()));
                Assert.Contains("7.25", Numbers(Select(mainForm, new Nail { Length = 7.25 }).Single()));
                Assert.Contains("3.25", Numbers(Select(mainForm, model.SlipCircle.SlipCircleGrid).Single()));
                Assert.Contains("0.15", Numbers(Select(mainForm, model.Earthquake).Single()));
                Assert.Contains("2.5", Numbers(Select(mainForm, model.SlipPlaneConstraints).Single()));
                Assert.Contains("4.75", Numbers(Select(mainForm, new UniformLoad { XStart = 4.75 }).Single()));
                Assert.Contains("8.5", Numbers(Select(mainForm, new TreeOnSlope { WindForce = 8.5 }).Single()));
                Assert.Contains("-3.5", Numbers(Select(mainForm, new ForbiddenLines { StartX = -3.5 }).Single()));
                Assert.Contains("6.5", Numbers(Select(mainForm, new Geotextile { EndX = 6.5 }).Single()));
                Assert.Contains("1.5", Numbers(Select(mainForm, new HorizontalBalance { XLeft = 1.5 }).Single()));

                var circle = new SlidingCircle();
                circle.Slices.Add(new Slice { TopLeft = new Point2D(0, 5), TopRight = new Point2D(1, 5), BottomLeft = new Point2D(0, 0), BottomRight = new Point2D(1, 0), Weight = 80 });
                var tabNames = new Dictionary<object, string[]>
                                   {
                                       { model.ConsolidationMatrix, new[] { "Degree of consolidation" } },
                                       { model.StressesInGeometry, new[] { "Stresses" } },
                                       { model.SafetyZoneAreas, new[] { "ZoneAreas" } },
                                       { model.ProbabilisticDefaults, new[] { "Reliability" } },
                                       { model.Location, new[] { "Location", "StabilityLocation" } },
                                       { new ReferenceLevelLine(), new[] { "Points" } },
                                       { new SlipPlane(), new[] { "Slip plane" } },
                                       { model.SlipPlaneUpliftVan, new[] { "SlipCircle" } },
                                       { circle, new[] { "Stability" } },
                                       { circle.Slices[0], new[] { "Slice", "Stability" } },
                                       { new SoilLayer2D { GeometricObject = new GeometrySurface(), Soil = new Soil() }, new[] { "Material", "Points", "Stress curve" } }
                                   };
                foreach (KeyValuePair<object, string[]> tabs in tabNames)
                {
                    Assert.Equal(tabs.Value, Select(mainForm, tabs.Key).Select(c => c.Name));
                }
            }
        }

        [Fact]
        public void EditsReachTheModelAndRadioButtonsFollowIt()
        {
            var lineLoad = new LineLoad { X = 12.5 };
            var lineLoadControl = new LineLoadControl { SelectedObject = lineLoad };
            FindAll<SpinEdit>(lineLoadControl).Single(s => s.Value == 12.5m).Value = 4.5m;
            Assert.Equal(4.5, lineLoad.X);

            var model = new StabilityModel { ModelOption = ModelOptions.UpliftVan };
            var modelOptions = new ModelOptionsDialog { SelectedObject = model };
            FindAll<CheckEdit>(modelOptions).Single(c => c.Text == "Bishop").Checked = true;
            Assert.Equal(ModelOptions.Bishop, model.ModelOption);
            Assert.False(FindAll<CheckEdit>(modelOptions).Single(c => c.Text == "Uplift Van").Checked);
        }

        [Fact]
        public void AnObjectOfAnotherTypeShowsNoValueAndIsNotWritten()
        {
            var owner = new Panel();
            var label = new LabelControl();
            var editor = new SpinEdit();
            owner.BindTextValueAndUnit(label, editor, typeof(LineLoad), "Magnitude");
            var lineLoad = new LineLoad { Magnitude = 10 };
            owner.Assign(lineLoad);
            Assert.True(editor.Enabled);
            Assert.Equal(10m, editor.Value);

            owner.Assign(new Nail());
            editor.Value = 3;

            Assert.False(editor.Enabled);
            Assert.Equal(10, lineLoad.Magnitude);
        }

        [Fact]
        public void ALineLoadDrawsAndIsSelectedAndDraggedByTheMouse()
        {
            var editor = new TestSpatialEditor { Size = new Size(200, 200) };
            editor.RegisterShapeType(typeof(LineLoad), typeof(DrawingLineLoad));
            var lineLoad = new LineLoad { X = 10, Z = 5 };
            IShape shape = editor.AddShape(lineLoad);
            editor.ZoomToExtents();
            Point point = editor.Projection.ConvertToScreen(new Point2D(10, 5));

            using (var bitmap = new Bitmap(200, 200))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                shape.Draw3D(new GraphicsInfo { Graphics = graphics, Projection = editor.Projection });
                Assert.Equal(Color.DarkRed.ToArgb(), bitmap.GetPixel(point.X, point.Y - 15).ToArgb());
            }

            object selected = null;
            EventHandler<PublishEventArgs> onSelection = (sender, e) => selected = sender;
            DataEventPublisher.OnSelectionChanged += onSelection;
            try
            {
                editor.Click(new Point(point.X, point.Y - 15), new Point(point.X + 20, point.Y - 15));
            }
            finally
            {
                DataEventPublisher.OnSelectionChanged -= onSelection;
            }
            Assert.Same(lineLoad, selected);
            Assert.Equal(10 + 20 / ((Projection)editor.Projection).ScaleX, lineLoad.X, 6);
            Assert.Equal(5, lineLoad.Z, 6);
        }

        [Fact]
        public void ASlidingCurvesDrawingStopsFollowingTheSelectionOnceANewResultReplacesIt()
        {
            var editor = new TestSpatialEditor();
            editor.RegisterShapeType(typeof(SlidingCurve), typeof(DrawingBaseSlidingCurve));
            var project = new MStabProject();
            editor.AddProperty(project, "SlidingCurve");
            project.SlidingData = Result();
            IShape shape = editor.GetShape(project.SlidingCurve);

            project.SlidingData = Result();

            Assert.NotNull(shape);
            Assert.Null(editor.GetShape(shape.DataObject));
            var followers = (Delegate)typeof(DataEventPublisher).GetField("OnSelectionChanged", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.DoesNotContain(followers.GetInvocationList(), follower => follower.Target == shape);
        }

        private static SlidingModel Result()
        {
            var result = new SlidingModel();
            result.SafetyZones.Add(new Zone { MinimumSafetyCurve = new SlidingCircle() });
            return result;
        }

        [Fact]
        public void ALayersSoilAndASoilsStressTableAreChosenFromTheModelAndTheLayerIsDrawnInItsSoilsColour()
        {
            var model = new StabilityModel();
            Soil clay = new Soil(), sand = new Soil();
            model.SoilModel.Soils.Add(clay);
            model.SoilModel.Soils.Add(sand);
            var curve = new StressCurve();
            model.StressCurves.Add(curve);
            SoilLayer.DomainProvider = model;
            Soil.SoilPropertyManager = model;
            var layer = new SoilLayer2D { Soil = clay };
            var control = new SoilSurfacePropertyControl { SelectedObject = layer };

            FindAll<ComboBoxEdit>(control).First(c => c.Items.Contains(sand)).SelectedItem = sand;
            FindAll<ComboBoxEdit>(control).Single(c => c.Items.Contains(curve)).SelectedItem = curve;

            Assert.Same(sand, layer.Soil);
            Assert.Same(curve, sand.StressTable);

            Assert.NotEqual(clay.Color, sand.Color);
            var corners = new[] { new GeometryPoint(0, 0, 0), new GeometryPoint(10, 0, 0), new GeometryPoint(10, 0, 10), new GeometryPoint(0, 0, 10) };
            layer.GeometricObject = new GeometrySurface();
            layer.GeometrySurface.OuterLoop.CurveList.AddRange(corners.Select((p, i) => new GeometryCurve(p, corners[(i + 1) % 4])));
            var shape = new DrawingSoilSurface();
            shape.SetDataObject(layer);
            using (var bitmap = new Bitmap(100, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                shape.Draw3D(new GraphicsInfo { Graphics = graphics, Projection = new Projection { Top = 10, ScaleX = 10, ScaleZ = 10 } });
                Assert.Equal(sand.Color.ToArgb(), bitmap.GetPixel(50, 50).ToArgb());
            }
        }

        [Fact]
        public void TheReadOnlyProgramTakesNoEditInItsTables()
        {
            MainFormTests.RunProgram(new[] { "-v", "-rto", "dike.wti" }, mainForm =>
            {
                Assert.All(FindAll<DataGridView>(mainForm), table => Assert.True(table.ReadOnly));
                Assert.All(FindAll<GridViewControl>(mainForm).SelectMany(g => g.Toolbar.Items.Cast<ToolStripItem>().Take(3)), button => Assert.False(button.Enabled));
            });
        }

        [Fact]
        public void ARowDeletedWhileEditedLeavesNoEditorBehind()
        {
            var model = new StabilityModel();
            model.StressCurves.AddRange(new[] { new StressCurve(), new StressCurve() });
            using (var form = new Form())
            {
                var table = new GridViewControl { Dock = DockStyle.Fill };
                form.Controls.Add(table);
                form.Bind(table, typeof(StabilityModel), "StressCurves");
                form.Assign(model);
                form.Show();
                DataGridView grid = FindAll<DataGridView>(table).Single();
                grid.CurrentCell = grid[2, 0];
                grid.BeginEdit(false);

                table.Toolbar.Items[2].PerformClick();

                Assert.Single(model.StressCurves);
                Assert.Null(grid.EditingControl);
            }
        }

        [Fact]
        public void PanelsShowZerosBesideTheirLabels()
        {
            var control = new PropertyControl(typeof(LineLoad)) { Width = 400 };
            control.SelectedObject = new LineLoad();

            Assert.All(FindAll<SpinEdit>(control), spin => Assert.True(spin.Left == spin.Parent.Width / 2 && decimal.Parse(spin.Text) == 0));
        }

        [Fact]
        public void TheConsolidationTableNamesALayerByItsSoil()
        {
            var layer = new SoilLayer2D { Soil = new Soil { Name = "Clay" } };
            var matrix = new DegreeofConsolidationMatrix();
            matrix.Consolidators.Add(layer);
            matrix.Consolidated.Add(layer);
            var control = new DegreeOfConsolidationMatrixControl();
            control.SetDataSource(matrix, false, -1);

            Assert.Equal(new[] { "Soil surface", "Clay" }, FindAll<DataGridView>(control).Single().Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
        }

        [Fact]
        public void APanelEditIsPublishedAndCharacteristicPointsShowTheirPositions()
        {
            var point = new GeometryPoint(27, 0, 6);
            var surfaceLine = new SurfaceLine2();
            surfaceLine.AddCharacteristicPoint(point, CharacteristicPointType.DikeTopAtRiver);
            var table = FindAll<DataGridView>(new SurfaceLine2Control { SelectedObject = surfaceLine }).Last();
            Assert.Equal(new[] { "DikeTopAtRiver", "27.000", "6.000" }, table.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()));

            var published = new List<object>();
            EventHandler<PublishEventArgs> handler = (sender, e) => published.Add(sender);
            DataEventPublisher.OnAfterChange += handler;
            try
            {
                FindAll<SpinEdit>(new PropertyControl(typeof(GeometryPoint)) { SelectedObject = point }).Single(s => s.Value == 6m).Value = -3m;
            }
            finally
            {
                DataEventPublisher.OnAfterChange -= handler;
            }
            Assert.Equal(-3, point.Z);
            Assert.Contains(point, published);
        }

        private static List<Control> Select(MainForm mainForm, object selection)
        {
            DataEventPublisher.SelectionChanged(selection);
            var tabs = (TabControl)mainForm.DynamicPropertyControl.Controls[0];
            return tabs.TabPages.Cast<TabPage>().Select(p => p.Controls[0]).ToList();
        }

        private static List<string> Numbers(Control control)
        {
            return FindAll<SpinEdit>(control).Select(s => ((double)s.Value).ToString(CultureInfo.InvariantCulture)).ToList();
        }

        private class TestSpatialEditor : SpatialEditor
        {
            public void Click(Point from, Point to)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            }
        }

        private class ProgramInfo : IProgramInfo
        {
            public string LicenseType { get { return string.Empty; } }

            public bool IsReleaseVersion { get { return true; } }

            public string Company { get { return string.Empty; } }

            public string Phone { get { return string.Empty; } }

            public string Email { get { return string.Empty; } }

            public string Copyright { get { return string.Empty; } }

            public string Product { get { return "Test"; } }

            public string Title { get { return "Test"; } }

            public string AssemblyVersion { get { return string.Empty; } }
        }
    }
}
