using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.MStab.Forms;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;
using Xunit;

namespace Quarovan.Tests
{
    public class GeometryEditorTests
    {
        [Fact]
        public void TheLineLoadButtonAndAClickDrawALineLoadIntoTheModel()
        {
            MainFormTests.RunProgram(new string[0], mainForm =>
            {
                StabilityModel model = ((StabilityContext)Context.CurrentContext).Model;
                SpatialEditor editor = mainForm.GeometryEditor.SpatialEditor;

                EditorButton(mainForm, "Create line load").PerformClick();
                Click(editor, new Point(200, 100));

                // Without a geometry there is no top point to put the load on, so it lies at 0.
                LineLoad lineLoad = Assert.Single(model.LineLoads);
                // The load's X is the world position of the clicked pixel, checked to six
                // decimals.
                Assert.Equal(editor.Projection.ConvertToWorld(new Point(200, 100)).X, lineLoad.X, 6);
                Assert.Equal(0, lineLoad.Z);
                Assert.Equal("Line load 1", lineLoad.Name);
                Assert.NotNull(editor.GetShape(lineLoad));
            });
        }

        [Fact]
        public void ADrawnLineLoadIsSelectedAndDraggedWithTheMouse()
        {
            MainFormTests.RunProgram(new string[0], mainForm =>
            {
                StabilityModel model = ((StabilityContext)Context.CurrentContext).Model;
                SpatialEditor editor = mainForm.GeometryEditor.SpatialEditor;
                EditorButton(mainForm, "Create line load").PerformClick();
                Click(editor, new Point(200, 100));
                // Escape leaves the create mode before the drag starts.
                Key(editor, Keys.Escape);
                LineLoad lineLoad = model.LineLoads.Single();
                double x = lineLoad.X;

                // The arrow of the load stands above its point.
                Point grip = editor.Projection.ConvertToScreen(new Point2D(lineLoad.X, lineLoad.Z)) + new Size(0, -20);
                Mouse(editor, "OnMouseDown", MouseButtons.Left, grip);
                // The helper sends zero clicks for a move and one for a press or release.
                Mouse(editor, "OnMouseMove", MouseButtons.Left, grip + new Size(50, 0));
                Mouse(editor, "OnMouseUp", MouseButtons.Left, grip + new Size(50, 0));

                // A 50-pixel drag moves the load by 50 / ScaleX world units. For example, at 10
                // pixels per unit the load moves 5 units.
                Assert.Equal(x + 50 / ((Projection)editor.Projection).ScaleX, lineLoad.X, 6);
                // A horizontal drag leaves Z at 0.
                Assert.Equal(0, lineLoad.Z, 6);
            });
        }

        [Fact]
        public void RenumberNamesTheSlipPlanesFromOneAndTheNextDrawnOneFollows()
        {
            MainFormTests.RunProgram(new string[0], mainForm =>
            {
                StabilityModel model = ((StabilityContext)Context.CurrentContext).Model;
                model.ModelOption = ModelOptions.Spencer;
                DrawSlipPlane(mainForm, 100);
                // The first plane gets a name of its own, so Renumber has a name to replace.
                model.SlipPlanes[0].Name = "Upper";

                ToolStripItem tools = mainForm.MenuBar.Items.Cast<ToolStripItem>().Single(i => i.Text == "Tools");
                ((ToolStripDropDownItem)tools).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Renumber").PerformClick();
                DrawSlipPlane(mainForm, 200);

                // Renumber turns "Upper" into "Slip plane 1", and the plane drawn afterwards gets
                // the next number.
                Assert.Equal(new[] { "Slip plane 1", "Slip plane 2" }, model.SlipPlanes.Select(p => p.Name));
            });
        }

        [Fact]
        public void APolylineAcrossTheClaySplitsItIntoTwoLayersOfClay()
        {
            MainFormTests.RunProgram(new[] { "-rto", "dike.wti" }, mainForm =>
            {
                StabilityModel model = ((StabilityContext)Context.CurrentContext).Model;
                SpatialEditor editor = mainForm.GeometryEditor.SpatialEditor;
                GeometrySurface clay = model.GeometryData.Surfaces[0];
                Soil claySoil = model.SoilProfile.Surfaces[0].Soil;

                // Clicked a little beyond the limits, the line runs from the left to the right boundary.
                EditorButton(mainForm, "Create polyline").PerformClick();
                // X = -1 and 61 lie just outside the limits of the example; Z = -2 falls within
                // the clay.
                Point left = editor.Projection.ConvertToScreen(new Point2D(-1, -2));
                Point right = editor.Projection.ConvertToScreen(new Point2D(61, -2));
                Click(editor, left);
                Click(editor, right);
                // The double click ends the polyline.
                Invoke(editor, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, right.X, right.Y, 0));

                // The old clay surface is replaced by two new ones, so the count goes from two to
                // three.
                Assert.Equal(3, model.GeometryData.Surfaces.Count);
                Assert.DoesNotContain(clay, model.GeometryData.Surfaces);
                Assert.Equal(2, model.SoilProfile.Surfaces.Count(l => l.Soil == claySoil));
                // The surface at (30, 3), above the new line, now has its bottom at Z = -2,
                // checked to one decimal.
                Assert.Equal(-2, model.GeometryData.GetZBottomFromLayer(model.GeometryData.DetermineSurfaceFromPoint(30, 3), 30), 1);

                // Deleted, the line leaves one layer of clay again.
                Click(editor, editor.Projection.ConvertToScreen(new Point2D(10, -2)));
                Key(editor, Keys.Delete);
                Assert.Equal(2, model.GeometryData.Surfaces.Count);
                Assert.Single(model.SoilProfile.Surfaces, l => l.Soil == claySoil);
            });
        }

        [Fact]
        public void APointDeletedFromThePointsListTakesItsCurvesAndTheirSurface()
        {
            var geometry = new GeometryData();
            GeometryPoint[] corners = { new GeometryPoint(0, 0, 0), new GeometryPoint(1, 0, 0), new GeometryPoint(1, 0, 1), new GeometryPoint(0, 0, 1) };
            geometry.Points.AddRange(corners);
            // (i + 1) % 4 links the last corner back to the first, so the four curves form a
            // closed square.
            geometry.Curves.AddRange(corners.Select((p, i) => new GeometryCurve(p, corners[(i + 1) % 4])));
            geometry.RegenerateGeometry();
            Assert.Single(geometry.Surfaces);

            // As the Points table's Delete does.
            geometry.Points.Remove(corners[0]);
            // Removing the point alone does not touch the curves; this event triggers the
            // clean-up.
            DataEventPublisher.DataListModified(geometry.Points, corners[0]);

            // The two curves ending at the removed corner go, so two of the four remain and the
            // square no longer closes.
            Assert.Equal(2, geometry.Curves.Count);
            Assert.Empty(geometry.Surfaces);
        }

        [Fact]
        public void APointEditedInThePointsTableIsToldToTheGeometrysListener()
        {
            var geometry = new GeometryData();
            geometry.Points.Add(new GeometryPoint(1, 0, 2));
            var listener = new Listener();
            geometry.GeometryBuilderListenersList[GeometryType.DefaultGeometry] = listener;
            var table = new GridViewControl();
            var panel = new Panel();
            // The columns are Name, X and Z, so column index 1 is X.
            panel.Bind(table, typeof(GeometryData), "Points", "Name", "X", "Z");
            panel.Assign(geometry);

            DataGridView grid = MainFormTests.FindAll<DataGridView>(table).Single();
            typeof(GridViewControl).GetMethod("OnCellValuePushed", BindingFlags.NonPublic | BindingFlags.Instance)
                                   .Invoke(table, new object[] { grid, new DataGridViewCellValueEventArgs(1, 0) { Value = "5" } });

            Assert.Equal(5, geometry.Points[0].X);
            // The listener must receive the same point instance that was edited.
            Assert.Same(geometry.Points[0], listener.Updated);
        }

        /// <summary>
        /// This listener keeps only the object passed to UpdateGeometryObject; its other members do
        /// nothing or return false.
        /// </summary>
        private class Listener : IGeometryBuilderListeners
        {
            public object Updated { get; private set; }

            public bool CreateGeometryObject(List<IGeometryObject> geometryList, IGeometryObject identifierObject)
            {
                return false;
            }

            public void ReassignModelObjects(IGeometryObject sender, IGeometryObject reassignmentObject)
            {
            }

            public void DeleteGeometryListenerObjects(List<IGeometryObject> aGeometryList)
            {
            }

            public bool AddPoint(GeometryPoint addedPoint, IGeometryObject hilightedObject)
            {
                return false;
            }

            public void UpdateGeometryObject(object aSender)
            {
                Updated = aSender;
            }
        }

        /// <summary>
        /// Draws a slip plane of two points at the pixel height, ended by a double click.
        /// </summary>
        private static void DrawSlipPlane(MainForm mainForm, int y)
        {
            SpatialEditor editor = mainForm.GeometryEditor.SpatialEditor;
            EditorButton(mainForm, "Create slip plane").PerformClick();
            Click(editor, new Point(50, y));
            Click(editor, new Point(150, y));
            Invoke(editor, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 150, y, 0));
        }

        private static void Click(SpatialEditor editor, Point point)
        {
            Mouse(editor, "OnMouseDown", MouseButtons.Left, point);
            Mouse(editor, "OnMouseUp", MouseButtons.Left, point);
        }

        private static void Mouse(Control control, string handler, MouseButtons button, Point point)
        {
            Invoke(control, handler, new MouseEventArgs(button, handler == "OnMouseMove" ? 0 : 1, point.X, point.Y, 0));
        }

        private static void Key(Control control, Keys key)
        {
            Invoke(control, "OnKeyDown", new KeyEventArgs(key));
        }

        private static void Invoke(Control control, string handler, object arguments)
        {
            // Control's protected On... handlers are called by reflection, so no real mouse or
            // keyboard input is needed.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { arguments });
        }

        private static ToolStripItem EditorButton(MainForm mainForm, string caption)
        {
            // The geometry editor must hold exactly one Bar, and the caption must match exactly
            // one of its items.
            return MainFormTests.FindAll<Bar>(mainForm.GeometryEditor).Single().Items.Cast<ToolStripItem>().Single(i => i.Text == caption);
        }
    }
}
