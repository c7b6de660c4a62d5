/*
 * Connects a stability model to a shared geometry editor and its toolbar. Configure subscribes to
 * the publisher and editor events and builds the buttons. AddButtons binds each button by name to
 * a bool property or method of this class. Setting a Create property to true puts the spatial
 * editor into an insert mode for one object type and sends new shapes to a model factory method.
 * The View properties switch a drawing's visibility or a static stress mode. IsVisible and
 * IsEnabled set each button's state from the model option and contents. Configure must run before
 * StabilityModel is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quarovan.Geometry;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.WTIStability;
using Quarovan.Stability.Forms;
using Quarovan.Standard;
using Quarovan.Standard.Application;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Language;

namespace Quarovan.MStab.Forms
{
    /// <summary>
    /// Implements IVisibleEnabled: IsVisible and IsEnabled answer by property name. A name not
    /// listed in either switch is visible and enabled once a model is set.
    /// </summary>
    public class StabilityEditorConfigurator : IVisibleEnabled
    {
        /// <summary>
        /// Tolerance passed to Routines2D.AreEqual when SnapToSurfaceEnabled compares a line load's
        /// or nail's Z with the surface level at its X.
        /// </summary>
        private const double geometryTolerance = 0.001;
        /// <summary>
        /// Backing field for StabilityModel. It is null until a model is assigned, and while null
        /// IsVisible and IsEnabled return false for every property.
        /// </summary>
        private StabilityModel stabilityModel;
        private GeometryEditor geometryEditor;
        private SpatialEditor spatialEditor;
        /// <summary>
        /// Set on every mouse down in the spatial editor. It stays null until the first press,
        /// which AddPointContextItemClick checks before adding a point.
        /// </summary>
        private Point3D CurrentContextPoint;
        private Mode currentMode;

        /// <summary>
        /// Holds the result of the last SnapToSurfaceEnabled read, which overwrites it each time.
        /// </summary>
        private bool snapToSurfaceEnabled;
        /// <summary>
        /// Filled by the SnapToSurfaceEnabled getter and read by SnapToSurface. Snapping therefore
        /// acts on the line loads found at the last enable check, not on a fresh scan.
        /// </summary>
        private List<LineLoad> lineLoadNotOnTopPointList = new List<LineLoad>();
        /// <summary>
        /// Nail counterpart of lineLoadNotOnTopPointList, filled and read the same way.
        /// </summary>
        private List<Nail> nailNotOnTopPointList = new List<Nail>();

        /// <summary>
        /// Container that every button created in AddButtons is bound into.
        /// </summary>
        private Panel panel = new Panel();
        /// <summary>
        /// When false, IsVisible hides every property whose name starts with "Create", and
        /// SnapToSurface, whatever the model option.
        /// </summary>
        private bool allowEdit = true;

        public StabilityEditorConfigurator()
        {
        }

        #region Setting Buttons on tabPage

        /// <summary>
        /// Same as Configure(mainForm, true), so creation buttons may be shown.
        /// </summary>
        public void Configure(MainForm mainForm)
        {
            Configure(mainForm, true);
        }

        /// <summary>
        /// Takes the editors from the main form, hooks events and adds the buttons. Calling it
        /// twice adds every handler a second time, since += does not check for an existing
        /// subscription, and it calls AddButtons again.
        /// </summary>
        public void Configure(MainForm mainForm, bool allowEdit)
        {
            geometryEditor = mainForm.GeometryEditor;
            spatialEditor = mainForm.GeometryEditor.SpatialEditor;
            this.allowEdit = allowEdit;

            // Two handlers share OnChanged: this one clears the selection for GeotechnicsModel
            // senders; OnPublisherChanged handles StabilityModel and ModelOptions senders.
            DataEventPublisher.OnChanged += DataEventPublisher_OnChanged;
            DataEventPublisher.OnChanged += OnPublisherChanged;
            DataEventPublisher.OnAfterChange += OnAfterChangePublisher;

            // Any change of editor mode is published as an AfterChange with this object as sender.
            geometryEditor.SpatialEditor.EditorModeChanged += SpatialEditor_EditorModeChanged;
            // The context menu's "Add point" item inserts at CurrentContextPoint into the object
            // stored in the item's Tag.
            geometryEditor.AddPointContextItem.Click += AddPointContextItemClick;
            // The last point pressed, the one where the context menu opens, is the point that
            // "Add point" adds.
            spatialEditor.MouseDown += (s, e) =>
            {
                // The view is a 2D cross-section. World X becomes X, world Y becomes Z, and Y is
                // fixed at 0. For example, world (12.5, -3.0) gives Point3D(12.5, 0, -3.0).
                Point2D point = spatialEditor.Projection.ConvertToWorld(e.Location);
                CurrentContextPoint = new Point3D(point.X, 0, point.Y);
            };
            // Lets newly created uniform loads receive the model geometry, and makes geometry data
            // shapes the empty selection.
            spatialEditor.ShapeCreated += spatialEditor_ShapeCreated;
            // Fixed margins around the drawing on the left, right and bottom; the top margin is
            // not set here.
            spatialEditor.MarginLeft = 45;
            spatialEditor.MarginRight = 45;
            spatialEditor.MarginBottom = 60;

            // Runs last because the buttons are created through geometryEditor, which was assigned
            // above.
            AddButtons();
        }

        /// <summary>
        /// Each call creates a button with an icon and binds it to a member of this type named by a
        /// string. The strings must match the property or method names exactly, and the compiler
        /// does not check them. IsVisible and IsEnabled switch on the same strings.
        /// </summary>
        private void AddButtons()
        {
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ViewStresses), typeof(StabilityEditorConfigurator), "ViewStresses");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreatePolyline), typeof(StabilityEditorConfigurator), "CreatePolyline");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreatePointInLine), typeof(StabilityEditorConfigurator), "CreatePointInLine");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateCalculationGrid), typeof(StabilityEditorConfigurator), "CreateCalculationGrid");
            // Uses the same icon as the calculation grid button. IsVisible keeps the two apart:
            // this one shows for the Uplift options, the other for Fellenius, Bishop and Bishop
            // random field.
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateCalculationGrid), typeof(StabilityEditorConfigurator), "CreateUpliftVanCalculationGrid");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateFixedPoint), typeof(StabilityEditorConfigurator), "CreateFixedPoint");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateCalculationArea), typeof(StabilityEditorConfigurator), "CreateCalculationArea");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateSlipPlane), typeof(StabilityEditorConfigurator), "CreateSlipPlane");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateReferenceLevel), typeof(StabilityEditorConfigurator), "CreateReferenceLevel");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateForbiddenLine), typeof(StabilityEditorConfigurator), "CreateForbiddenLine");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateGeotextile), typeof(StabilityEditorConfigurator), "CreateGeotextile");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateNail), typeof(StabilityEditorConfigurator), "CreateNail");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateLineLoad), typeof(StabilityEditorConfigurator), "CreateLineLoad");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateUniformLoad), typeof(StabilityEditorConfigurator), "CreateUniformLoad");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateTreeOnSlope), typeof(StabilityEditorConfigurator), "CreateTreeOnSlope");

            // Water buttons; their properties send new lines to GeotechnicsData rather than to the
            // stability model.
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreatePhreaticLine), typeof(StabilityEditorConfigurator), "CreatePhreaticLine");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateHeadLine), typeof(StabilityEditorConfigurator), "CreateHeadLine");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CreateWaternet), typeof(StabilityEditorConfigurator), "CreateWaternet");

            // Bound to the SnapToSurface method rather than a bool property; its enabled state
            // comes from SnapToSurfaceEnabled.
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.Snap), typeof(StabilityEditorConfigurator), "SnapToSurface");

            // Uses the calculation area icon for a visibility toggle of the sliding model drawing.
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.CalculationArea), typeof(StabilityEditorConfigurator), "ViewMinimumGrid");
            // These eight view buttons all read and write the one static
            // SlidingCurve.CurrentStressMode. Checking one makes the getters of the others return
            // false.
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowCriticalCircle), typeof(StabilityEditorConfigurator), "ViewCriticalCircle");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowDOCPoreWaterPress), typeof(StabilityEditorConfigurator), "ViewDegreeOfConsolidationPorePressure");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowEffStress), typeof(StabilityEditorConfigurator), "ViewEffectiveStress");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowHydrPoreWaterPress), typeof(StabilityEditorConfigurator), "ViewHydrostaticPorePressure");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowExPoreWaterPress), typeof(StabilityEditorConfigurator), "ViewPiezometricPorePressure");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowShearStress), typeof(StabilityEditorConfigurator), "ViewShearStress");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowTotalPoreWaterPress), typeof(StabilityEditorConfigurator), "ViewTotalPorePressure");
            BindSupport.Bind(panel, geometryEditor.CreateButton(Properties.Resources.ShowTotalStress), typeof(StabilityEditorConfigurator), "ViewTotalStress");

            // Called after every Bind, with this object as the instance for the bound names.
            BindSupport.Assign(panel, this);
        }

        /// <summary>
        /// The getter reads the visibility of the stress drawing. The setter, when turning it on,
        /// first publishes the stresses as the selection. In both directions it marks them dirty
        /// before changing visibility. It needs an assigned StabilityModel.
        /// </summary>
        [Label("View stresses")]
        public bool ViewStresses
        {
            get { return geometryEditor.SpatialEditor.GetShapeInfo(typeof(DrawingStressInGeometry)).UserVisible; }
            set
            {
                if (value)
                {
                    DataEventPublisher.SelectionChanged(StabilityModel.StressesInGeometry);
                }
                StabilityModel.StressesInGeometry.Dirty = true;
                geometryEditor.SpatialEditor.GetShapeInfo(typeof(DrawingStressInGeometry)).UserVisible = value;
            }
        }

        /// <summary>
        /// Toggles only the visibility of the sliding model drawing. IsVisible offers it just for
        /// Fellenius with a grid search when a sliding model exists.
        /// </summary>
        [Label("View minimum grid")]
        public bool ViewMinimumGrid
        {
            get { return geometryEditor.SpatialEditor.GetShapeInfo(typeof(DrawingSlidingModel)).UserVisible; }
            set { geometryEditor.SpatialEditor.GetShapeInfo(typeof(DrawingSlidingModel)).UserVisible = value; }
        }

        /// <summary>
        /// Any change published by a GeotechnicsModel drops the editor selection, whatever the
        /// event arguments.
        /// </summary>
        void DataEventPublisher_OnChanged(object sender, PublishEventArgs e)
        {
            if (sender is GeotechnicsModel) geometryEditor.DeselectAllObjects();
        }

        #endregion

        #region --PublisherChange-

        /// <summary>
        /// A change from the stability model, or with a ModelOptions value as sender, is passed on
        /// as AfterChange from this object, then the view is redrawn.
        /// </summary>
        public void OnPublisherChanged(object aSender, PublishEventArgs e)
        {
            if (aSender is StabilityModel || aSender is ModelOptions )
            {
                DataEventPublisher.AfterChange(this);

                geometryEditor.RedrawView();
            }
        }

        /// <summary>
        /// Registers this object with the reload manager, passing null as the second argument.
        /// </summary>
        public void RegisterUIComponent(IReloadManager aReloadManager)
        {
            aReloadManager.AddComponent(this, null);
        }

        /// <summary>
        /// The sender is ignored; a new or opened project just cancels any running editor command.
        /// </summary>
        public void UpdateButtonStatesOnNewAndOpen(object aSender)
        {
            OnNewProjectClearButtonEditStates();
        }

        /// <summary>
        /// Re-publishes AfterChange with this object as sender. Because this object is not a
        /// StabilityModel, the re-published event does not pass the check here again, so it does
        /// not loop.
        /// </summary>
        void OnAfterChangePublisher(object aSender, PublishEventArgs e)
        {
            if (aSender is StabilityModel)
            {
                DataEventPublisher.AfterChange(this);
            }
        }

        #endregion

        #region CreateQuatPoint and Switch Point methods

        /// <summary>
        /// Adds a point only after at least one mouse down and only when the menu item's Tag is a
        /// GeometryObject. BeginAction and EndAction wrap AddPoint so that one undo removes the
        /// point.
        /// </summary>
        void AddPointContextItemClick(object sender, EventArgs e)
        {
            if (CurrentContextPoint != null && geometryEditor.AddPointContextItem.Tag is GeometryObject)
            {
                UndoRedoManager.Instance.BeginAction();
                StabilityModel.Geometry.AddPoint(CurrentContextPoint, geometryEditor.AddPointContextItem.Tag);
                UndoRedoManager.Instance.EndAction();
            }
        }

        /// <summary>
        /// Stored and returned as given; nothing else in this class reads it.
        /// </summary>
        public Mode CurrentMode
        {
            get { return currentMode; }
            set { currentMode = value; }
        }
        #endregion #CreateQuatPoint and Switch Point methods

        /// <summary>
        /// Runs for every shape the spatial editor creates. Shapes that are not IDrawingObject are
        /// left alone. A uniform load is given the model geometry, read from the field. A shape
        /// whose data object is GeometryData becomes the editor's empty selection.
        /// </summary>
        void spatialEditor_ShapeCreated(object sender, ShapeEventArgs e)
        {
            if (e.Shape is IDrawingObject)
            {
                IDrawingObject objectDrawing = (IDrawingObject)e.Shape;

                if (objectDrawing != null && e.Shape is DrawingUniformLoad)
                    (e.Shape as DrawingUniformLoad).Geometry = stabilityModel.Geometry;

                if (e.Shape.DataObject is GeometryData)
                    spatialEditor.EmptySelection = (IShape)objectDrawing;
            }
        }

        /// <summary>
        /// A getter with side effects: it rebuilds both not-on-surface lists and returns whether
        /// either got an entry. Example: a line load at X=10 with Z=1.5, where the surface is at
        /// 2.0, differs by 0.5, far beyond 0.001. It is listed and the result is true.
        /// IsEnabled("SnapToSurface") reads it.
        /// </summary>
        bool SnapToSurfaceEnabled
        {
            get
            {
                // Reset before scanning, so a model with no line loads or nails yields false.
                snapToSurfaceEnabled = false;
                lineLoadNotOnTopPointList.Clear();
                foreach (LineLoad lineLoad in StabilityModel.LineLoads)
                {
                    // Line loads without a drawn shape in the editor are skipped and never
                    // snapped.
                    IShape shape = this.geometryEditor.SpatialEditor.GetShape(lineLoad);
                    if (shape != null)
                    {
                        double z = stabilityModel.GeometryData.SurfaceLine.GetZAtX(lineLoad.X);
                        if (!Routines2D.AreEqual(lineLoad.Z, z, geometryTolerance))
                        {
                            lineLoadNotOnTopPointList.Add(lineLoad);
                            snapToSurfaceEnabled = true;
                        }
                    }
                }

                // Same scan for nails; a nail off the surface also turns the result true.
                nailNotOnTopPointList.Clear();
                foreach (Nail nail in StabilityModel.Nails)
                {
                    IShape shape = this.geometryEditor.SpatialEditor.GetShape(nail);
                    if (shape != null)
                    {
                        double z = stabilityModel.GeometryData.SurfaceLine.GetZAtX(nail.X);
                        if (!Routines2D.AreEqual(nail.Z, z, geometryTolerance))
                        {
                            nailNotOnTopPointList.Add(nail);
                            snapToSurfaceEnabled = true;
                        }
                    }
                }
                return snapToSurfaceEnabled;
            }
        }

        #region --IsChecked-

        /// <summary>
        /// The setter puts the editor into one-click, repeating insert of geometry points. Setting
        /// false changes nothing. The getter is true whenever the editor's insert type is Point,
        /// however that type was set.
        /// </summary>
        [Label("Create point in line")]
        public bool CreatePointInLine
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(GeotechnicalGeometry.BasicGeometryType.Point);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.Repeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = GeotechnicalGeometry.BasicGeometryType.Point;
                    geometryEditor.SetInsertMode(false);
                    // Points are created by the model geometry, while loads, grids and similar
                    // objects are created by the stability model itself.
                    geometryEditor.InsertShapeMethod = StabilityModel.Geometry.CreateGeometryObject;

                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddGeometryPointInCurve");
                }
            }
        }

        /// <summary>
        /// Its getter has the same condition as CreatePolyline, so both read true when the insert
        /// type is GeometryCurve. The setters differ in InsertMode: Click here, Line there.
        /// </summary>
        [Label("Create curve")]
        public bool CreateCurve
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(GeotechnicalGeometry.BasicGeometryType.GeometryCurve);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Click;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = GeotechnicalGeometry.BasicGeometryType.GeometryCurve;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = StabilityModel.Geometry.CreateGeometryObject;

                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddGeometryCurve");
                }
            }
        }

        /// <summary>
        /// Line-mode, non-repeating curve insert; new curves go to the model geometry.
        /// </summary>
        [Label("Create polyline")]
        public bool CreatePolyline
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(GeotechnicalGeometry.BasicGeometryType.GeometryCurve);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Line;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = GeotechnicalGeometry.BasicGeometryType.GeometryCurve;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.Geometry.CreateGeometryObject;

                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddGeometryPolylines");

                }
            }
        }

        /// <summary>
        /// One-click, repeating insert, so each click places another line load until the mode
        /// changes. IsVisible offers it for Fellenius, Bishop and UpliftVan.
        /// </summary>
        [Label("Create line load")]
        public bool CreateLineLoad
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.LineLoad);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.Repeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.LineLoad;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.CreateGeometryObject;

                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddLineLoads");

                }
            }
        }

        /// <summary>
        /// Same one-click, repeating setup as line loads. IsEnabled allows it only when the model
        /// reports HasNails.
        /// </summary>
        [Label("Create Nail")]
        public bool CreateNail
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.Nail);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.Repeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.Nail;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = StabilityModel.CreateGeometryObject;

                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddNails");

                }
            }
        }

        /// <summary>
        /// Click mode with repeat. When each shape is created, spatialEditor_ShapeCreated gives it
        /// the model geometry.
        /// </summary>
        [Label("Create uniform load")]
        public bool CreateUniformLoad
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.UniformLoad);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Click;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.Repeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.UniformLoad;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = StabilityModel.CreateGeometryObject;

                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddUniformLoads");

                }
            }
        }

        /// <summary>
        /// Single one-click insert. IsVisible shows it only for HorizontalBalance, and IsEnabled
        /// only while the calculation area still has its default values.
        /// </summary>
        [Label("Create calculation area")]
        public bool CreateCalculationArea
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.CalculationArea);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.CalculationArea;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = StabilityModel.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "EditCalculationArea");

                }
            }
        }

        /// <summary>
        /// Line mode with InsertIncrease set, as for the reference level and the water lines. Only
        /// the Spencer option shows it.
        /// </summary>
        [Label("Create slip plane")]
        public bool CreateSlipPlane
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.SlipPlane);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Line;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = true;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.SlipPlane;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = StabilityModel.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddSlipPlaneCurve");

                }
            }
        }

        /// <summary>
        /// Line-mode insert. IsEnabled allows it only while the model has no reference level line.
        /// </summary>
        [Label("Create reference line")]
        public bool CreateReferenceLevel
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.ReferenceLevel);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Line;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = true;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.ReferenceLevel;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = StabilityModel.CreateGeometryObject;

                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddReferenceLevel");
                }
            }
        }

        /// <summary>
        /// One-click, single insert. It is enabled only while the tree on slope is not visible.
        /// </summary>
        [Label("Create tree on slope")]
        public bool CreateTreeOnSlope
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.TreeOnSlope);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.TreeOnSlope;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = StabilityModel.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddTreeOnSlope");
                }
            }
        }

        /// <summary>
        /// One-click, single insert of the slip circle grid. IsEnabled allows it while the slip
        /// circle still has default values, or when there is no slip circle.
        /// </summary>
        [Label("Create calculation grid")]
        public bool CreateCalculationGrid
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.CalculationGrid);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.CalculationGrid;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddSlipCircle");

                }
            }
        }

        /// <summary>
        /// Same setup as CreateCalculationGrid, but with the Uplift grid type. No status text is
        /// set, so the previous status text stays.
        /// </summary>
        [Label("Create calcualtion grid")]
        public bool CreateUpliftVanCalculationGrid
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.UpliftVanCalculationGrid);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.UpliftVanCalculationGrid;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.CreateGeometryObject;
                }
            }
        }

        /// <summary>
        /// Enabled only when a slip circle exists, has non-default values and does not yet use a
        /// fixed point, the reverse of CreateCalculationGrid's default-value test.
        /// </summary>
        [Label("Create fixed point")]
        public bool CreateFixedPoint
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.FixedPoint);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.OneClick;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.FixedPoint;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddFixedPoint");

                }
            }
        }

        /// <summary>
        /// Click mode with repeat, so several forbidden lines can be drawn in a row.
        /// </summary>
        [Label("Create forbidden line")]
        public bool CreateForbiddenLine
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.ForbiddenLine);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Click;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.Repeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.ForbiddenLine;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.CreateGeometryObject;
                    geometryEditor.StatusString = "AddForbiddenLineCurve";
                }
            }
        }

        /// <summary>
        /// Click mode with repeat. Visibility is decided by the model's own
        /// IsVisible("Geotextiles").
        /// </summary>
        [Label("Create geotextile")]
        public bool CreateGeotextile
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(StabilityType.Geotextile);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Click;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.Repeat;
                    geometryEditor.SpatialEditor.InsertIncrease = false;
                    geometryEditor.SpatialEditor.InsertType = StabilityType.Geotextile;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.CreateGeometryObject;

                    geometryEditor.StatusString = "AddGeotextile";
                }
            }
        }

        /// <summary>
        /// New lines go to GeotechnicsData. IsEnabled allows it only while the current waternet has
        /// no phreatic line.
        /// </summary>
        [Label("Create phreatic line")]
        public bool CreatePhreaticLine
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(GeotechnicsType.Phreatic);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Line;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = true;
                    geometryEditor.SpatialEditor.InsertType = GeotechnicsType.Phreatic;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.GeotechnicsData.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddPhreaticLine");

                }
            }
        }

        /// <summary>
        /// Line-mode insert routed to GeotechnicsData, like the phreatic line.
        /// </summary>
        [Label("Create head line")]
        public bool CreateHeadLine
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(GeotechnicsType.HeadLine);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Line;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = true;
                    geometryEditor.SpatialEditor.InsertType = GeotechnicsType.HeadLine;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.GeotechnicsData.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddHeadLine");
                }
            }
        }

        /// <summary>
        /// Line-mode insert of waternet lines, also routed to GeotechnicsData.
        /// </summary>
        [Label("Create waternet line")]
        public bool CreateWaternet
        {
            get
            {
                return geometryEditor.SpatialEditor.InsertType != null &&
                    geometryEditor.SpatialEditor.InsertType.Equals(GeotechnicsType.Waternet);
            }
            set
            {
                if (value)
                {
                    geometryEditor.SpatialEditor.InsertMode = ShapeInsertMode.Line;
                    geometryEditor.SpatialEditor.InsertRepeatMode = ShapeInsertRepeatMode.NoRepeat;
                    geometryEditor.SpatialEditor.InsertIncrease = true;
                    geometryEditor.SpatialEditor.InsertType = GeotechnicsType.Waternet;
                    geometryEditor.SetInsertMode(false);
                    geometryEditor.InsertShapeMethod = this.StabilityModel.GeotechnicsData.CreateGeometryObject;
                    geometryEditor.StatusString = LocalizationManager.GetTranslatedText(this, "AddWaternetLine");
                }
            }
        }

        #endregion #IsChecked
        /// <summary>
        /// Publishes AfterChange with this object as sender on every editor mode change.
        /// </summary>
        void SpatialEditor_EditorModeChanged(object sender, EventArgs e)
        {
            DataEventPublisher.AfterChange(this);
        }

        /// <summary>
        /// Cancels the running editor command. Both new or opened projects and model replacement
        /// reach it.
        /// </summary>
        public void OnNewProjectClearButtonEditStates()
        {
            geometryEditor.CancelCommand(true);
        }

        /// <summary>
        /// Moves every listed line load and nail to the surface level at its own X; for example, a
        /// load at X=10 with Z=1.5 and the surface at 2.0 ends at Z=2.0. It uses the lists from the
        /// last SnapToSurfaceEnabled read and does not clear them, so calling it again writes the
        /// same surface values again.
        /// </summary>
        [Label("Snap to surface")]
        [Description("Snaps line loads to surface")]
        public void SnapToSurface()
        {
            for (int i = lineLoadNotOnTopPointList.Count - 1; i >= 0; i--)
            {
                LineLoad lineLoad = lineLoadNotOnTopPointList[i];
                lineLoad.Z = stabilityModel.GeometryData.SurfaceLine.GetZAtX(lineLoad.X);
            }
            for (int i = nailNotOnTopPointList.Count - 1; i >= 0; i--)
            {
                Nail nail = nailNotOnTopPointList[i];
                nail.Z = stabilityModel.GeometryData.SurfaceLine.GetZAtX(nail.X);
            }

            geometryEditor.RedrawView();
        }

        /// <summary>
        /// Selects the flipped-curve mode of the shared static stress mode. Setting false does
        /// nothing, so the mode only changes when another view is chosen. DoRefreshView(null) asks
        /// for a redraw.
        /// </summary>
        [Label("View degree of consolidation pore pressure")]
        public bool ViewCriticalCircle
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.CurveFlipped;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.CurveFlipped;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// Like the other stress views: setting true switches the shared mode and refreshes. Each
        /// one is visible only when a sliding model exists.
        /// </summary>
        [Label("View degree of consolidation pore pressure")]
        public bool ViewDegreeOfConsolidationPorePressure
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.DegreeOfConsolidationPorePressure;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.DegreeOfConsolidationPorePressure;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// Effective stress mode of the shared static SlidingCurve setting.
        /// </summary>
        [Label("View effective stress")]
        public bool ViewEffectiveStress
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.EffectiveStress;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.EffectiveStress;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// Hydrostatic pore pressure mode; setting false leaves the current mode in place.
        /// </summary>
        [Label("View hydrostatic pore pressure")]
        public bool ViewHydrostaticPorePressure
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.HydrostaticPorePressure;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.HydrostaticPorePressure;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// Piezometric pore pressure mode of the shared setting.
        /// </summary>
        [Label("View piezometric pore pressure")]
        public bool ViewPiezometricPorePressure
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.PiezoMetricPorePressure;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.PiezoMetricPorePressure;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// Shear stress mode of the shared setting.
        /// </summary>
        [Label("View shear stress")]
        public bool ViewShearStress
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.ShearStress;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.ShearStress;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// Total pore pressure mode of the shared setting.
        /// </summary>
        [Label("View total pore pressure")]
        public bool ViewTotalPorePressure
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.TotalPorePressure;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.TotalPorePressure;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// Total stress mode of the shared setting.
        /// </summary>
        [Label("View total stress")]
        public bool ViewTotalStress
        {
            get
            {
                return SlidingCurve.CurrentStressMode == StressMode.TotalStress;
            }
            set
            {
                if (value)
                {
                    SlidingCurve.CurrentStressMode = StressMode.TotalStress;
                    DataEventPublisher.DoRefreshView(null);
                }
            }
        }

        /// <summary>
        /// A new model is stored only when it differs by !=. Assigning the same model does not
        /// reset the editor. A different model sets up the managers and then resets the view.
        /// Assigning null after a model throws a NullReferenceException, because CreateManagers
        /// reads StabilityModel.Geometry.
        /// </summary>
        public StabilityModel StabilityModel
        {
            get { return stabilityModel; }
            set
            {
                if (stabilityModel != value)
                {
                    stabilityModel = value;
                    CreateManagers();
                    UpdateModelView();
                }
            }
        }

        /// <summary>
        /// Writes to static members of StabilityManager, so the editor and geometry given here are
        /// shared by every user of that class.
        /// </summary>
        void CreateManagers()
        {
            StabilityManager.SpatialEditor = geometryEditor.SpatialEditor;
            StabilityManager.Geometry = StabilityModel.Geometry;
        }

        /// <summary>
        /// Cancels any command, empties the editor and removes the insert method, so clicks create
        /// nothing until a Create property is set. Deletions are then routed to the model.
        /// </summary>
        void UpdateModelView()
        {
            OnNewProjectClearButtonEditStates();
            geometryEditor.Clear();
            geometryEditor.InsertShapeMethod = null;
            geometryEditor.DeleteShapeMethod = StabilityModel.DeleteGeometryObjects;
        }

        #region IVisableEnabled Members

        /// <summary>
        /// Evaluated in order: no model hides everything, then a non-editable setup hides the
        /// creation buttons and snap. After that, the model option decides. Example: with Spencer,
        /// CreateSlipPlane and CreateUniformLoad show, while CreateCalculationGrid and
        /// CreateLineLoad are hidden.
        /// </summary>
        public bool IsVisible(string property)
        {
            if (StabilityModel == null)
                return false;

            if (!allowEdit)
            {
                if (property.StartsWith("Create") || property == "SnapToSurface")
                    return false;
            }
            switch (property)
            {
                case "CreateSlipPlane":
                    return StabilityModel.ModelOption == ModelOptions.Spencer;
                case "CreateCalculationGrid":
                    // The slip circle grid belongs to Fellenius, Bishop and Bishop random field.
                    // The Uplift options use CreateUpliftVanCalculationGrid instead.
                    return StabilityModel.ModelOption == ModelOptions.Fellenius ||
                           StabilityModel.ModelOption == ModelOptions.Bishop ||
                           StabilityModel.ModelOption == ModelOptions.BishopProbabilityRandomField;
                case "CreateFixedPoint":
                    return StabilityModel.ModelOption == ModelOptions.Fellenius ||
                           StabilityModel.ModelOption == ModelOptions.Bishop ||
                           StabilityModel.ModelOption == ModelOptions.BishopProbabilityRandomField;
                case "CreateCalculationArea":
                    return StabilityModel.ModelOption == ModelOptions.HorizontalBalance;
                case "CreateGeotextile":
                    return StabilityModel.IsVisible("Geotextiles");
                case "CreateLineLoad":
                    return StabilityModel.ModelOption == ModelOptions.Fellenius ||
                           StabilityModel.ModelOption == ModelOptions.Bishop ||
                           StabilityModel.ModelOption == ModelOptions.UpliftVan;
                case "CreateNail":
                    return StabilityModel.IsVisible("Nails");
                // Uniform loads are offered for six options: Fellenius, Spencer, Bishop,
                // HorizontalBalance, UpliftSpencer and UpliftVan.
                case "CreateUniformLoad":
                    return StabilityModel.ModelOption == ModelOptions.Fellenius ||
                           StabilityModel.ModelOption == ModelOptions.Spencer ||
                           StabilityModel.ModelOption == ModelOptions.Bishop ||
                           StabilityModel.ModelOption == ModelOptions.HorizontalBalance ||
                           StabilityModel.ModelOption == ModelOptions.UpliftSpencer ||
                           StabilityModel.ModelOption == ModelOptions.UpliftVan;
                case "CreateTreeOnSlope":
                    return StabilityModel.ModelOption == ModelOptions.Fellenius ||
                           StabilityModel.ModelOption == ModelOptions.Bishop;
                case "CreateUpliftVanCalculationGrid":
                    return StabilityModel.ModelOption == ModelOptions.UpliftSpencer ||
                           StabilityModel.ModelOption == ModelOptions.UpliftVan;
                case "ViewMinimumGrid":
                    // The minimum grid is offered only for the Fellenius option with a grid search,
                    // and only when a sliding model exists.
                    return StabilityModel.SlidingModel != null && StabilityModel.ModelOption == ModelOptions.Fellenius && StabilityModel.SearchAlgorithm == SearchAlgorithm.Grid;
                // All stress and critical circle views need a calculated sliding model.
                case "ViewCriticalCircle":
                case "ViewDegreeOfConsolidationPorePressure":
                case "ViewEffectiveStress":
                case "ViewHydrostaticPorePressure":
                case "ViewPiezometricPorePressure":
                case "ViewShearStress":
                case "ViewTotalPorePressure":
                case "ViewTotalStress":
                    return StabilityModel.SlidingModel != null;
            }
            return true;
        }

        /// <summary>
        /// Cases that reach break fall through to the final true. For example,
        /// CreateCalculationGrid with no slip circle is enabled, and so is any unlisted name.
        /// </summary>
        public bool IsEnabled(string property)
        {
            if (StabilityModel == null)
                return false;

            switch (property)
            {
                case "CreateNail":
                    return StabilityModel.HasNails;
                case "CreateCalculationGrid":
                    // With a slip circle, the grid can only be created while the circle is still
                    // at its default values.
                    if (StabilityModel.SlipCircle != null)
                        return StabilityModel.IsSlipCircleDefaultValues();
                    break;
                case "CreateFixedPoint":
                    if (StabilityModel.SlipCircle != null && !StabilityModel.IsSlipCircleDefaultValues())
                        return !StabilityModel.SlipCircle.SlipCircleFixedPoint.UseFixedPoint;
                    else 
                        return false;
                // The Uplift grid follows the same rule, using the Uplift Van slip plane.
                case "CreateUpliftVanCalculationGrid":
                    if (StabilityModel.SlipPlaneUpliftVan != null)
                        return StabilityModel.IsUpliftVanSlipPlaneDefaultValues();
                    break;
                case "CreateTreeOnSlope":
                    if (StabilityModel.TreeOnSlope != null)
                        return !StabilityModel.IsTreeOnSlopeVisible();
                    break;
                case "CreateCalculationArea":
                    if (StabilityModel.HorizontalBalance != null)
                        return StabilityModel.IsCalculationAreaDefaultValues();
                    break;
                case "CreateReferenceLevel":
                    return StabilityModel.ReferenceLevelLine == null;
                // With two or more slip planes, enabled while the first has fewer than 2 points.
                // Example: a first plane with 0 points gives true, one with 3 points gives false.
                // With fewer than 2 planes, the case falls through to true.
                case "CreateSlipPlane":
                    if (StabilityModel.SlipPlanes.Count >= 2)
                        return StabilityModel.SlipPlanes[0].Points.Count < 2;
                    break;
                case "CreatePhreaticLine":
                    return StabilityModel.GeotechnicsData.CurrentWaternet.PhreaticLine == null;
                // Reading this rebuilds the not-on-surface lists that SnapToSurface uses.
                case "SnapToSurface":
                    return SnapToSurfaceEnabled;
                // Enabled only when there are more surfaces than non-material surfaces. For
                // example, 5 surfaces with 2 non-material gives true, and 2 with 2 gives false.
                case "ViewStresses":
                    return StabilityModel.Geometry.Surfaces.Count > StabilityModel.NonMaterialSurfaceCount;
                // Zone areas can be selected except for Spencer, Bishop random field and
                // horizontal balance.
                case "SelectZoneAreas":
                    return StabilityModel.ModelOption != ModelOptions.Spencer &&
                           StabilityModel.ModelOption != ModelOptions.BishopProbabilityRandomField &&
                           StabilityModel.ModelOption != ModelOptions.HorizontalBalance;
                // Earthquake selection is blocked only for HorizontalBalance.
                case "SelectEarthquake":
                    return StabilityModel.ModelOption != ModelOptions.HorizontalBalance;
                // Results can be selected while a result curve is running, or once the sliding
                // model has at least one safety zone.
                case "SelectResult":
                    return (StabilityModel.ResultSlidingCurve != null && StabilityModel.ResultSlidingCurve.Running) ||
                        (StabilityModel.SlidingModel != null && StabilityModel.SlidingModel.SafetyZones.Count > 0);
            }

            return true;
        }
        #endregion
    }
}
