/*
 * Plugs the stability domain into a generic main form and keeps the form in step with one current
 * project. Configure must run first: it registers file handlers, the calculation runner, menus,
 * navigator links, table grids, the report layout and data-event handlers, and it creates the
 * runner, selector and configurator that Assign later uses. Assign takes a new or opened project,
 * makes it the application's current project, and pushes its stability model into the
 * configurator, selector, spatial editor, bound panels, report control and background validator.
 * Menu items and grids are bound by target type to five private panels, and the real objects are
 * attached to those panels only in Assign. The plugin also answers property queries such as
 * visibility, enablement, display names and domains for its own bound members, CurrentZone and
 * GetResult among them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quarovan.Geometry;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.IO;
using Quarovan.Geotechnics.Mechanisms;
using Quarovan.MStab.IO.Classic;
using Quarovan.Probabilistic;
using Quarovan.WTIStability;
using Quarovan.Stability.Calculation;
using Quarovan.Stability.Forms;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.Calculate;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.EventPublisher.Enum;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.IO;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;
using Quarovan.Standard.Units;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using LabelAttribute = Quarovan.Standard.Attributes.LabelAttribute;

namespace Quarovan.MStab.Forms
{
    [Impact(Impact.None)]
    public partial class MStabPlugin : IMainFormPlugin, IVisibleEnabled, IDomain, IDescriptive
    {
        /// <summary>
        /// Binding anchors, one per target object. Items bound through panel act on this plugin,
        /// selectorPanel on the stability selector, stabilityPanel on the stability model,
        /// soilModelPanel on its soil model and slicePanel on the project; Assign attaches the
        /// instances.
        /// </summary>
        private readonly Panel panel = new Panel();
        private readonly Panel selectorPanel = new Panel();
        private readonly Panel stabilityPanel = new Panel();
        private readonly Panel slicePanel = new Panel();
        private readonly Panel soilModelPanel = new Panel();
        /// <summary>
        /// Backing field for UserCalculationModel, which Assign copies onto each project it
        /// receives.
        /// </summary>
        private bool userCalculationModel;
        private MainForm mainForm;
        private MStabApplication mStabApplication;
        private SpatialEditor spatialEditor;
        private StabilityModelRunner stabilityModelRunner;
        private StabilityEditorConfigurator stabilityEditorConfigurator;
        private StabilitySelector stabilitySelector;
        /// <summary>
        /// Link to the red demo label that AddMenus creates; UpdateUIForDemoMode sets its
        /// visibility.
        /// </summary>
        private BarItemLink barItemLinkDemoVersion;
        /// <summary>
        /// Backing field for ReadOnly. Configure is the only code that reads it, so it must be set
        /// before Configure runs.
        /// </summary>
        private bool readOnly;

        public IReloadManager ReloadManager { get; set; }

        public void Configure(MainForm mainForm)
        {
            // Limits the mechanisms to macrostability inwards before any handler or control is
            // registered.
            MechanismSupport.Mechanisms = new[] { Mechanism.MacrostabilityInwards };

            this.mainForm = mainForm;
            mainForm.UseTemplateDialog = true;
            ReloadManager = mainForm.ReloadManager;

            // The ReloadModels lambda reads mStabApplication.MStabProjects each time it runs, so
            // it reloads whichever project is current at that moment, not the one present during
            // Configure.
            mStabApplication = new MStabApplication
                                   {
                                       MStabProjectConverter = new ClassicMstabConvertor(),
                                       ReloadModels = () => ReloadManager.ApplyDataChangeToAll(mStabApplication.MStabProjects.GetMStabModels())
                                   };

            // Cached for RegisterReport's geometry image and the waternet handler; Assign fetches
            // the editor again into a local.
            spatialEditor = mainForm.GeometryEditor.SpatialEditor;
            mainForm.UseNavigation();
            mainForm.UseSpatialEditor();
            mainForm.UseReport();
            mainForm.UseProperties();
            mainForm.UseTables();
            mainForm.UseValidation();
            mainForm.UseResources();
            mainForm.UseOutput();

            // Every save extension (dsx, locx, wti) routes to SaveStabProject; the extension key
            // and filter string only decide which file types the dialogs offer.
            this.mainForm.RegisterNewFileHandler(mStabApplication.NewProject);
            this.mainForm.RegisterSaveFileHandler("dsx", "Quarovan Systems files (*.dsx)|*.dsx", mStabApplication.SaveStabProject);

            this.mainForm.RegisterSaveFileHandler("locx", "Ringtoets files (*.locx)|*.locx", mStabApplication.SaveStabProject);
            this.mainForm.RegisterSaveFileHandler("wti", "WTI files (*.wti)|*.wti", mStabApplication.SaveStabProject);

            // All open registrations route to OpenStabProject; the first filter offers dsx and sti
            // files together.
            this.mainForm.RegisterOpenFileHandler("dsx", "All DGeoStability files (*.dsx,*.sti)|*.dsx;*.sti", mStabApplication.OpenStabProject);
            this.mainForm.RegisterOpenFileHandler("dsx", "Quarovan Systems files (*.dsx)|*.dsx", mStabApplication.OpenStabProject);
            this.mainForm.RegisterOpenFileHandler("sti", "MStab files (*.sti)|*.sti", mStabApplication.OpenStabProject);
            this.mainForm.RegisterOpenFileHandler("locx", "Ringtoets files (*.locx)|*.locx", mStabApplication.OpenStabProject);
            this.mainForm.RegisterOpenFileHandler("wti", "WTI files (*.wti)|*.wti", mStabApplication.OpenStabProject);

            // The runner must exist before menus and event handlers are wired, because IsEnabled,
            // the SlidingData after-change handler and FinalizeUIAfterNewAndOpen all call it.
            stabilityModelRunner = new StabilityModelRunner(mStabApplication);
            // Registered under the key "Stability", so the calculation manager starts executions
            // through this runner.
            CalculationManager.Instance.Register("Stability", stabilityModelRunner.StartExecution);

            // These calls bind items to the panels while the panels are still empty; the bound
            // objects only arrive through BindSupport.Assign in Assign.
            AddMenus();
            PopulateNavigator();
            RegisterCustomPropertyControls();
            RegisterTableControls();

            ReliabilityView.IsDesign = true;

            // ReadOnly is checked only here, so disabling all bindings and editor editing takes
            // effect only if it was set before Configure.
            if (ReadOnly)
            {
                BindSupport.DisableAll();
                mainForm.GeometryEditor.SpatialEditor.AllowEditing = false;
            }

            // Created after the menus are bound because bindings go by type and panel; the
            // instance is attached to selectorPanel later in Assign.
            stabilitySelector = new StabilitySelector(mainForm);

            stabilityEditorConfigurator = new StabilityEditorConfigurator();
            stabilityEditorConfigurator.Configure(mainForm);

            mainForm.GeometryEditor.Refresh();

            RegisterReport();

            // Two handlers are subscribed to OnAfterChange, and both run for every after-change
            // event.
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnAfterChange;
            DataEventPublisher.OnBeforeChange += DataEventPublisher_OnBeforeChange;
            DataEventPublisher.OnChanged += OnPublisherChanged;
            DataEventPublisher.OnAfterChange += OnPublisherAfterChanged;
            DataEventPublisher.OnDataListModified += DataEventPublisher_OnDataListModified;

            // Soils get the same single mechanism list as MechanismSupport at the start of
            // Configure.
            Soil.Mechanisms = new[] { Mechanism.MacrostabilityInwards };

            // Registers the surface line XML handler and instance factory so surface lines can be
            // read from project files.
            XmlHandler.RegisterHandler(new SurfaceLineXmlHandler());
            ClassInstanceFactory.Register(new SurfaceLineInstanceFactory());
        }

        public void Assign(object source)
        {
            // Any source that is not an MStabProject is ignored without a message, and nothing in
            // the UI changes.
            var mStabProject = source as MStabProject;
            if (mStabProject == null)
            {
                return;
            }

            // Unless the plugin allows a user-chosen calculation model, the calculation model is
            // forced to Gpla, overriding whatever the loaded project held.
            mStabProject.Stability.UserCalculationModel = UserCalculationModel;
            if (!UserCalculationModel)
            {
                mStabProject.Stability.CalculationModel = CalculationModel.Gpla;
            }

            // From here on, Project, StabilityModel, SlidingModel and GeometryData all read
            // through this project, so every following step depends on this assignment coming
            // first.
            mStabApplication.MStabProjects = mStabProject;

            stabilityEditorConfigurator.StabilityModel = mStabProject.Stability;
            stabilitySelector.StabilityModel = mStabProject.Stability;

            // Log messages from now on are collected into this project's message list.
            LogManager.Messages = mStabProject.Messages;

            // The lambda captures the cached spatial editor and renders it at the configured image
            // size whenever a geometry image is requested, for example by the report plot.
            Project.GetGeometryImage = () => this.spatialEditor.GetImage(PropertyObjectSupport.ImageWidth, PropertyObjectSupport.ImageHeight);

            // Soil layers take their domain values from this project's stability model.
            SoilLayer.DomainProvider = mStabProject.Stability;

            // Runs before the context and the editor registrations; it uses SlidingModel and the
            // runner to redisplay any stored results.
            FinalizeUIAfterNewAndOpen();

            Context.CurrentContext = new StabilityContext(mStabProject.Stability);

            mainForm.ReloadManager.ApplyDataChangeToAll(Project.GetMStabModels());

            SpatialEditor spatialEditor = mainForm.GeometryEditor.SpatialEditor;

            // The geometry object and each model component list are added so the editor can draw
            // and select their items.
            spatialEditor.AddObject(GeometryData);

            foreach (IEnumerable modelComponent in Project.GetModelComponents())
            {
                spatialEditor.AddList(modelComponent);
            }

            // Event publishing is paused while the property registrations below run and resumed at
            // the end of them, so registering properties does not fire data events.
            DataEventPublisher.IsDataEventPublishStopped = true;

            // Each call names properties on one owner object that the spatial editor should track
            // and draw.
            spatialEditor.AddProperty(Project,
                                      "SlidingCurve", "SlidingData", "RestProfile", "SafeProfile");

            spatialEditor.AddProperty(StabilityModel.GeometryData,
                                      "Points", "Curves");

            spatialEditor.AddProperty(StabilityModel,
                                      "ResultSlidingCurve");

            spatialEditor.AddProperty(StabilityModel,
                                      "Geotextiles", "ForbiddenLinesList", "LineLoads", "Nails", "UniformLoads",
                                      "SlipPlanes", "HorizontalBalance", "SlipCircle", "SlipPlaneUpliftVan", "ReferenceLevelLine", "TreeOnSlope", "StressesInGeometry");

            spatialEditor.AddProperty(StabilityModel, "SurfaceLine2", "CharacteristicPoints");
            spatialEditor.AddProperty(StabilityModel.SoilProfile, "PreconsolidationStresses");
            spatialEditor.AddProperty(StabilityModel.SlipCircle, "SlipCircleGrid", "MovedSlipCircleGrid",
                                      "SlipCircleTangentLine", "SlipCircleFixedPoint");

            spatialEditor.AddProperty(StabilityModel.SlipPlaneUpliftVan,
                                      "SlipPlaneLeftGrid", "SlipPlaneRightGrid", "SlipPlaneTangentLine");

            // The waternet lines are registered only when a waternet is present; a waternet set
            // later is registered by DataEventPublisher_OnAfterChange.
            if (StabilityModel.GeotechnicsData.CurrentWaternet != null)
            {
                spatialEditor.AddProperty(StabilityModel.GeotechnicsData.CurrentWaternet, "PhreaticLine", "HeadLineList", "WaternetLineList");
            }

            DataEventPublisher.IsDataEventPublishStopped = false;

            // Attaching the real objects to the anchor panels activates the menu items, navigator
            // links and grids bound in Configure, now for this project.
            BindSupport.Assign(panel, this);
            BindSupport.Assign(selectorPanel, stabilitySelector);
            BindSupport.Assign(stabilityPanel, StabilityModel);
            BindSupport.Assign(soilModelPanel, StabilityModel.SoilModel);
            BindSupport.Assign(slicePanel, mStabApplication.MStabProjects);

            // Announces the loaded stability model to listeners of the data-event publisher.
            DataEventPublisher.Loaded(mStabProject.Stability);
            
            // Selects the project itself so the property editor opens on its description.
            SelectDescription();

            // Points the dynamic report at the new project and rebuilds it.
            mainForm.DynamicReportControl.SetReportManagerTarget(mStabApplication.MStabProjects);
            mainForm.DynamicReportControl.UpdateReport();
            mainForm.PluginSetDescriptionDialog = true;

            spatialEditor.ZoomToExtents();

            // Registers the project for background validation; its result list decides whether
            // ExecuteCalculationCommand is enabled and triggers
            // DataEventPublisher_OnDataListModified.
            RealTimeBackgroundValidator.Instance.Register((object) this.Project);
        }

        private void RegisterReport()
        {
            // Defines the report layout for MStabProject: a title, two headers, the project text
            // fields, a geometry plot and property sections for geometry, stability, geotechnics
            // and sliding data. It is registered by type, so any MStabProject is reported with
            // this layout.
            var report = new Report();
            report.Add(ReportItemType.Title, typeof(MStabProject), "Title1");
            report.Add(ReportItemType.Header, typeof(MStabProject), "Title2");
            report.Add(ReportItemType.Header, typeof(MStabProject), "Title3");
            report.Add(ReportItemType.Text, typeof(MStabProject), "ProjectID", "DateTime", "DrawnBy", "FieldNotes");
            report.Add(ReportItemType.Plot, typeof(MStabProject), "GeometryPicture");
            report.AddProperties(typeof(MStabProject), "Geometry", "Stability", "Geotechnics", "SlidingData");

            ReportManager.Register(typeof(MStabProject), report);
        }

        private void AddMenus()
        {
            // The demo label is built bold, red and right-aligned, then hidden at once;
            // UpdateUIForDemoMode decides its visibility afterwards.
            var demoVersionBarStaticItem = new BarStaticItem();
            // A new bold font is derived from the item's default font so only the style changes.
            var demoVersionFont = new Font(demoVersionBarStaticItem.ItemAppearance.Normal.Font, FontStyle.Bold);
            demoVersionBarStaticItem.Caption = LocalizationManager.GetTranslatedText(mainForm, "DemoVersion");
            demoVersionBarStaticItem.Alignment = BarItemLinkAlignment.Right;
            demoVersionBarStaticItem.ItemAppearance.SetFont(demoVersionFont);
            demoVersionBarStaticItem.ItemAppearance.Normal.ForeColor = Color.Red;
            barItemLinkDemoVersion = mainForm.MenuBar.AddItem(demoVersionBarStaticItem);
            barItemLinkDemoVersion.Visible = false;

            var textBarButtonItem = new BarButtonItem();
            mainForm.ExportMenu.AddItem(textBarButtonItem);
            // Binding is by method name, so "ExportLocation" must match the public method below;
            // IsVisible uses the same string to show the item only for a user calculation model.
            BindSupport.Bind(panel, textBarButtonItem, GetType(), "ExportLocation");
            
            var importMenuImportStressCurvesButtonItem = new BarButtonItem();
            mainForm.ImportMenu.AddItem(importMenuImportStressCurvesButtonItem);

            var geoDataBarButtonItem = new BarButtonItem();
            mainForm.ImportMenu.AddItem(geoDataBarButtonItem);

            var databaseBarButtonItem = new BarButtonItem();
            mainForm.ImportMenu.AddItem(databaseBarButtonItem);

            var importMenuPorePressureButtonItem = new BarButtonItem();
            mainForm.ImportMenu.AddItem(importMenuPorePressureButtonItem);

            // Tools-menu entry for renumbering; the toolbar button below runs the same command.
            var renumberTemplateToolsMenuItem = new BarButtonItem
            {
                Caption = "Renumber",
                Id = 67,
                ImageIndex = 37,
                Name = "MainFormTemplateToolsRenumberItem",
            };
            mainForm.ToolsMenu.AddItems(new[]{renumberTemplateToolsMenuItem});

            var toolBarRenumberButton = new BarButtonItem
            {
                Caption = "Geometry",
                Hint = "Renumber geometry items",
                Id = 69,
                ImageIndex = 37,
                Name = "MStabToolBarRenumberButton",
            };

            // Bind2 binds both the toolbar button and the tools-menu item to
            // ExecuteRenumberCommand on the plugin.
            BindSupport.Bind2(panel, toolBarRenumberButton, renumberTemplateToolsMenuItem, GetType(), "ExecuteRenumberCommand");

            // The import items bind by method name to the plugin's public import methods.
            BindSupport.Bind(panel, importMenuImportStressCurvesButtonItem, GetType(), "ImportStressCurves");
            BindSupport.Bind(panel, geoDataBarButtonItem, GetType(), "ImportGeoData");
            BindSupport.Bind(panel, databaseBarButtonItem, GetType(), "ImportSoils");
            BindSupport.Bind(panel, importMenuPorePressureButtonItem, GetType(), "ImportPorePressures");

            // Text editing is disabled so the user can only pick from the list that
            // GetDomain("CurrentZone") supplies; IsVisible hides the combo unless more than one
            // calculated zone exists.
            var currentZoneComboBox = new RepositoryItemComboBox {TextEditStyle = TextEditStyles.DisableTextEditor};
            // Creates a 150-wide toolbar combo bound to the plugin's CurrentZone property through
            // panel.
            BarItemExtensions.CreateAndBindBarItem<MStabPlugin>(mainForm.ToolBar, currentZoneComboBox, panel, x => x.CurrentZone, 150);

            var openStabilityResultButtonItem = new BarButtonItem {Hint = "Calculation", ImageIndex = 43, Name = "Calculation"};
            mainForm.ProjectMenu.AddItems(new[] {openStabilityResultButtonItem});

            var openStabilityGridViewButtonItem = new BarButtonItem {Name = "Calculation grid"};
            mainForm.ProjectMenu.AddItems(new[] {openStabilityGridViewButtonItem});

            var openEarthquakeButtonItem = new BarButtonItem {Hint = "Earthquake", ImageIndex = 45, Name = "Earthquake"};
            mainForm.ProjectMenu.AddItems(new[] {openEarthquakeButtonItem});

            var openReferenceLineButtonItem = new BarButtonItem { Name = "Reference level" };
            mainForm.ProjectMenu.AddItems(new[] { openReferenceLineButtonItem });

            var openReliabilityButtonItem = new BarButtonItem { Hint = "Reliability", ImageIndex = 47, Name = "Reliability" };
            mainForm.ProjectMenu.AddItems(new[] { openReliabilityButtonItem });

            var openZoneAreaButtonItem = new BarButtonItem { Hint = "Zone Areas", ImageIndex = 42, Name = "Zone Areas" };
            mainForm.ProjectMenu.AddItems(new[] { openZoneAreaButtonItem });

            var openDescriptionButtonItem = new BarButtonItem { Hint = "Description", ImageIndex = 44, Name = "Description" };
            mainForm.ProjectMenu.AddItems(new[] { openDescriptionButtonItem });

            var openWaternetButtonItem = new BarButtonItem { Hint = "Waternet", ImageIndex = 46, Name = "Waternet" };
            mainForm.ProjectMenu.AddItems(new[] { openWaternetButtonItem });

            var openSurfaceLineButtonItem = new BarButtonItem();
            mainForm.ProjectMenu.AddItems(new[] { openSurfaceLineButtonItem });

            var openLocationButtonItem = new BarButtonItem();
            mainForm.ProjectMenu.AddItems(new[] { openLocationButtonItem });

            var openSlipPlaneConstraintsButtonItem = new BarButtonItem();
            mainForm.ProjectMenu.AddItems(new[] { openSlipPlaneConstraintsButtonItem });

            // Project menu items that open selector pages bind through selectorPanel; the
            // description item binds through panel because SelectDescription belongs to the
            // plugin.
            BindSupport.Bind<StabilitySelector>(selectorPanel, openStabilityResultButtonItem, x => x.SelectModel());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openStabilityGridViewButtonItem, x => x.SelectCalculationArea());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openReferenceLineButtonItem, x => x.SelectReferenceLevel());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openEarthquakeButtonItem, x => x.SelectEarthquake());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openReliabilityButtonItem, x => x.SelectReliability());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openZoneAreaButtonItem, x => x.SelectZoneAreas());
            BindSupport.Bind<MStabPlugin>(panel, openDescriptionButtonItem, x => x.SelectDescription());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openWaternetButtonItem, x => x.SelectWaternet());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openSurfaceLineButtonItem, x => x.SelectSurfaceLine());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openLocationButtonItem, x => x.SelectLocation());
            BindSupport.Bind<StabilitySelector>(selectorPanel, openSlipPlaneConstraintsButtonItem, x => x.SelectSlipPlaneConstraints());
        }

        private void PopulateNavigator()
        {
            // The navigator is registered for MStabProject under "Stability"; each link below is
            // created with a group caption and bound to a selector or plugin method.
            var geoNavigator = new GeoNavigator();

            mainForm.NavigatorControl.RegisterResource(typeof(MStabProject), geoNavigator, "Stability");

            // The Project link binds through panel, the plugin's own anchor; the remaining links
            // bind through selectorPanel to the stability selector.
            BindSupport.Bind<MStabPlugin>(panel, geoNavigator.AddNavBarLinkItem("Project"), x => x.SelectDescription());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Model"), x => x.SelectMethod());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Model"), x => x.SelectReliability());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Model"), x => x.SelectZoneAreas());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Soils"), x => x.SelectMaterials());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Soils"), x => x.SelectStressCurves());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Soils"), x => x.SelectBondStressCurves());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Geometry"), x => x.SelectGeometry());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Geometry"), x => x.SelectDegreeOfConsolidation());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Geometry"), x => x.SelectWaternet());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Definitions"), x => x.SelectCalculationArea());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Definitions"), x => x.SelectHorizontalBalance());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Definitions"), x => x.SelectForbiddenLines());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Definitions"), x => x.SelectReferenceLevel());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Definitions"), x => x.SelectGeotextiles());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Definitions"), x => x.SelectNails());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Loads"), x => x.SelectLineLoads());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Loads"), x => x.SelectUniformLoads());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Loads"), x => x.SelectEarthquake());
            BindSupport.Bind<StabilitySelector>(selectorPanel, geoNavigator.AddNavBarLinkItem("Loads"), x => x.SelectTreeOnSlope());
            // The Result link binds to GetResult; its caption comes from GetName("GetResult") and
            // its enabled state from IsEnabled("GetResult").
            BindSupport.Bind<MStabPlugin>(panel, geoNavigator.AddNavBarLinkItem("Result"), x => x.GetResult());
        }

        [Label("Description")]
        private void SelectDescription()
        {
            // Publishes the current project as the selection with an Update reaction, so the
            // property editor shows the project's own properties.
            DataEventPublisher.SelectionChanged(mStabApplication.MStabProjects, PropertyEditorReactionType.Update);
        }

        /// <summary>
        /// The bound command runs this empty body; the Result entries draw their caption from
        /// GetName and their enabled state from IsEnabled.
        /// </summary>
        [LabelAttribute("Result")]
        private void GetResult() {}

        private void RegisterTableControls()
        {
            // Materials grid: column filters come from Soil, unused columns are hidden and
            // drag-and-drop is allowed; rows bind to StabilityModel.Soils.
            var gridView = new GridViewControl();
            gridView.AllowedUserColumnFilters = Soil.AllowedUserColumnFilters;
            gridView.HideUnusedColumns = true;
            gridView.AllowDrop = true;
            mainForm.RegisterTableControl(typeof(Soil), gridView, "Materials");
            BindSupport.Bind(stabilityPanel, gridView, typeof(StabilityModel), "Soils");

            // A non-editable combo with a statistics label sits in the materials grid toolbar;
            // BindTextAndValue ties the label text and combo value to
            // SoilModel.DefaultStabilitySoilMaterial through soilModelPanel.
            var filterSoilStatisticsList = new RepositoryItemComboBox {TextEditStyle = TextEditStyles.DisableTextEditor};
            var soilEditItem = new BarEditItem
            {
                Width = 200,
                Edit = filterSoilStatisticsList
            };

            var labelStatistics = new BarStaticItem
            {
                Border = BorderStyles.NoBorder
            };
            // Same font family as the label's own font, at size 8.
            labelStatistics.ItemAppearance.Normal.Font = new Font(labelStatistics.Font.FontFamily, 8);
            gridView.Toolbar.ItemLinks.Add(labelStatistics, true);
            gridView.Toolbar.ItemLinks.Add(soilEditItem, false);
            BindSupport.BindTextAndValue(soilModelPanel, labelStatistics, soilEditItem, typeof(SoilModel), "DefaultStabilitySoilMaterial");

            var consolidationMatrix = new DegreeOfConsolidationDialog();
            // The consolidation matrix dialog is bound with ParentUpdate rather than the default
            // binding used for the plain grids.
            mainForm.RegisterTableControl(typeof(DegreeofConsolidationMatrix), consolidationMatrix, "DegreeOfConsolidation");
            BindSupport.Bind(stabilityPanel, consolidationMatrix, typeof(StabilityModel), "ConsolidationMatrix", BindingType.ParentUpdate);

            var stressCurvesGridView = new GridViewControl();
            mainForm.RegisterTableControl(typeof(StressCurve), stressCurvesGridView, "StressCurves");
            BindSupport.Bind(stabilityPanel, stressCurvesGridView, typeof(StabilityModel), "StressCurves");

            var bondStressCurvesGrid = new GridViewControl();
            mainForm.RegisterTableControl(typeof(BondStressCurve), bondStressCurvesGrid, "BondStressCurves");
            BindSupport.Bind(stabilityPanel, bondStressCurvesGrid, typeof(StabilityModel), "BondStressCurves");

            var lineLoadsGridView = new GridViewControl();
            mainForm.RegisterTableControl(typeof(LineLoad), lineLoadsGridView, "LineLoads");
            BindSupport.Bind(stabilityPanel, lineLoadsGridView, typeof(StabilityModel), "LineLoads");

            var nailGridView = new GridViewControl();
            mainForm.RegisterTableControl(typeof(Nail), nailGridView, "Nails");
            BindSupport.Bind(stabilityPanel, nailGridView, typeof(StabilityModel), "Nails");
            // Besides the grid itself, the grid's parent container is bound to the same list with
            // ParentUpdate; geotextiles, uplift factors and stochasts below repeat this pattern.
            BindSupport.Bind(stabilityPanel, nailGridView.Parent, typeof(StabilityModel), "Nails", BindingType.ParentUpdate);

            var uniformLoadGridView = new GridViewControl();
            mainForm.RegisterTableControl(typeof(UniformLoad), uniformLoadGridView, "UniformLoads");
            BindSupport.Bind(stabilityPanel, uniformLoadGridView, typeof(StabilityModel), "UniformLoads");

            var geotextileGridView = new GridViewControl();
            mainForm.RegisterTableControl(typeof(Geotextile), geotextileGridView, "Geotextiles");
            BindSupport.Bind(stabilityPanel, geotextileGridView, typeof(StabilityModel), "Geotextiles");
            BindSupport.Bind(stabilityPanel, geotextileGridView.Parent, typeof(StabilityModel), "Geotextiles", BindingType.ParentUpdate);

            var forbiddenLinesGridView = new GridViewControl();
            mainForm.RegisterTableControl(typeof(ForbiddenLines), forbiddenLinesGridView, "ForbiddenLines");
            BindSupport.Bind(stabilityPanel, forbiddenLinesGridView, typeof(StabilityModel), "ForbiddenLinesList");

            var preConsolidateControl = new GridViewControl();
            preConsolidateControl.HideUnusedColumns = true;
            preConsolidateControl.SendSelectionChanged = false;
            mainForm.RegisterTableControl(typeof(PreConsolidationStress), preConsolidateControl,"PreConsolidationStresses");
            // The dotted path binds to the preconsolidation stresses of the model's soil profile,
            // a nested property, and the grid does not send selection changes.
            BindSupport.Bind(stabilityPanel, preConsolidateControl, typeof(StabilityModel), "SoilProfile.PreconsolidationStresses");

            var forceMultiplierGridView = new GridViewControl();
            mainForm.RegisterTableControl(typeof(MultiplicationFactorOnCPhiForUplift), forceMultiplierGridView, "MultiplicationFactorOnCPhiForUplift");
            BindSupport.Bind(stabilityPanel, forceMultiplierGridView, typeof(StabilityModel), "MultiplicationFactorsCPhiForUpliftList");
            BindSupport.Bind(stabilityPanel, forceMultiplierGridView.Parent, typeof(StabilityModel), "MultiplicationFactorsCPhiForUpliftList", BindingType.ParentUpdate);

            var stochastsGridView = new GridViewControl();
            stochastsGridView.SendSelectionChanged = false;
            stochastsGridView.HideUnusedColumns = true;
            // Stochasts and slice results are both registered for the Slice type and are told
            // apart by their captions.
            mainForm.RegisterTableControl(typeof(Slice), stochastsGridView, "Stochasts");
            BindSupport.Bind(stabilityPanel, stochastsGridView, typeof(StabilityModel), "Stochasts");
            BindSupport.Bind(stabilityPanel, stochastsGridView.Parent, typeof(StabilityModel), "Stochasts", BindingType.ParentUpdate);

            var minimumGridView = new GridViewControl();
            minimumGridView.HideUnusedColumns = true;
            mainForm.RegisterTableControl(typeof(Slice), minimumGridView, "Slice results");
            // Slice results bind through slicePanel to the project's MinimumSafetySlices, not to
            // the stability model, and the parent uses Update binding.
            BindSupport.Bind(slicePanel, minimumGridView, typeof(MStabProject), "MinimumSafetySlices");
            BindSupport.Bind(slicePanel, minimumGridView.Parent, typeof(MStabProject), "MinimumSafetySlices", BindingType.Update);

            // The graphical assign form lists the soil model's resource soils, shown by their
            // Color property.
            var soilTypeListView = new ListViewControl();
            mainForm.graphicalAssignForm.RegisterResource(typeof(Soil), soilTypeListView, "Soils");
            BindSupport.Bind(soilModelPanel, soilTypeListView, typeof(SoilModel), "ResourceSoils", "Color");
        }

        [LabelAttribute("Renumber")]
        public void ExecuteRenumberCommand()
        {
            // Renumbering is delegated to the project.
            Project.RenumberGeometryObjects();
        }

        /// <summary>
        /// Before the project's SlidingData is replaced, the old sliding model's drawing objects
        /// are removed so stale results are not left in the editor. The null check covers projects
        /// that have no sliding data yet.
        /// </summary>
        private void DataEventPublisher_OnBeforeChange(object sender, PublishEventArgs e)
        {
            if (sender == Project && e.Property.Equals("SlidingData"))
            {
                if (SlidingModel != null)
                {
                    SlidingModel.DeleteDrawingObjects();
                }
            }
        }

        /// <summary>
        /// After the project's SlidingData is replaced, the runner displays the new result. When a
        /// geotechnics model gets a new CurrentWaternet, its lines are registered with the spatial
        /// editor, because Assign only registered the waternet present at load.
        /// </summary>
        private void DataEventPublisher_OnAfterChange(object sender, PublishEventArgs e)
        {
            if (sender == Project && e.Property.Equals("SlidingData"))
            {
                stabilityModelRunner .DisplayResult();
            }
            else if(sender is GeotechnicsModel && e.Property != null && e.Property.Equals("CurrentWaternet"))
            {
                spatialEditor.AddProperty(StabilityModel.GeotechnicsData.CurrentWaternet, "PhreaticLine", "HeadLineList", "WaternetLineList");
            }
        }

        /// <summary>
        /// A change on a slip circle tangent line forces a view refresh; other senders are ignored.
        /// </summary>
        private void OnPublisherAfterChanged(object aSender, EventArgs aResult)
        {
            if (aSender is SlipCircleTangentLine)
            {
                DataEventPublisher.DoRefreshView(null);
            }
        }

        /// <summary>
        /// To update UI Components after data is updated
        /// </summary>
        private void OnPublisherChanged(object aSender, PublishEventArgs e)
        {
            // A change on an object of exactly type ModelOptions clears the previous sliding
            // drawings; a change on a stability model reapplies the demo label state for its model
            // option.
            if (aSender is StabilityModel || aSender is ModelOptions)
            {
                if (aSender.GetType() == typeof(ModelOptions))
                {
                    ChangeToEditModeAndDisableResult();
                }
                if (aSender is StabilityModel)
                {
                    UpdateUIForDemoMode(((StabilityModel) aSender).ModelOption);
                }
            }
        }

        /// <summary>
        /// When the background validator's result list changes, an after-change event is raised for
        /// the plugin so bound items ask IsEnabled again; ExecuteCalculationCommand depends on the
        /// validation count.
        /// </summary>
        private void DataEventPublisher_OnDataListModified(object sender, PublishEventArgs e)
        {
            if (sender == RealTimeBackgroundValidator.ValidationResults)
            {
                DataEventPublisher.AfterChange(this);
            }
        }

        private void ChangeToEditModeAndDisableResult()
        {
            // Only previous drawing objects are removed here, and nothing happens when there is no
            // sliding data.
            if (SlidingModel != null)
            {
                SlidingModel.DeletePreviousDrawingObjects();
            }
        }

        private void FinalizeUIAfterNewAndOpen()
        {
            // The project's sliding data is held across the UI refresh and written back
            // afterwards, so whatever those calls do to Project.SlidingData, the loaded results
            // are kept.
            SlidingModel slidingModel = SlidingModel;

            FormsSupport.MakeTreeVisible(mainForm.GeometryEditor);
            
            if (mainForm.MainDockManager.ActivePanel != null)
            {
                mainForm.MainDockManager.ActivePanel.Focus();
            }

            UpdateUIOnNewAndOpen();

            SlidingModel = slidingModel;

            // Loaded results count as a successful calculation, which enables the Result link and
            // lets GetName show a safety factor.
            if (SlidingModel != null)
            {
                Project.Result = CalculationResult.Success;
                stabilityModelRunner.DisplayResult();
            }
        }

        private void UpdateUIOnNewAndOpen()
        {
            // Zooms the geometry editor to fit the model; the handler is called directly with null
            // sender and arguments.
            mainForm.GeometryEditor.ZoomToExtends(null, null);
            UpdateUIForDemoMode(StabilityModel.ModelOption);
        }

        private void UpdateUIForDemoMode(ModelOptions modelOption)
        {
            // The label is hidden whatever modelOption holds.
            barItemLinkDemoVersion.Visible = false;
        }

        /// <summary>
        /// Reads the chosen .dat file and appends its curves to the model's stress curves.
        /// BeforeChange is published before the list changes and DataListModified after it, so
        /// grids and undo see one list change. Curves are appended without any check against
        /// existing names.
        /// </summary>
        public void ImportStressCurves()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = LocalizationManager.GetTranslatedText(GetType(), "ImportStressCurves");
            openFileDialog.Filter = "Stress curve files (*.dat)|*.dat";
            if (openFileDialog.ShowDialog(mainForm) == DialogResult.OK)
            {
                var stressCurveReader = new StressCurveReader();
                DataEventPublisher.BeforeChange(StabilityModel, "StressCurves");
                var stressCurves = stressCurveReader.ReadStressCurves(openFileDialog.FileName);
                StabilityModel.StressCurves.AddRange(stressCurves);
                DataEventPublisher.DataListModified(StabilityModel.StressCurves);
            }
        }
        [LabelAttribute("Pore pressures")]
        public void ImportPorePressures()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = LocalizationManager.GetTranslatedText(GetType(), "ImportPorePressures");
            openFileDialog.Filter = "Pore pressures files (*.sed)|*.sed";
            if (openFileDialog.ShowDialog(mainForm) == DialogResult.OK)
            {
                MessageBox.Show("Import pore pressures data is not implemented yet.");
            }
        }

        [LabelAttribute("Geo data")]
        public void ImportGeoData()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = LocalizationManager.GetTranslatedText(GetType(), "ImportGeoData");
            openFileDialog.Filter = "Geo data files (*.geo)|*.geo";
            if (openFileDialog.ShowDialog(mainForm) == DialogResult.OK)
            {
                MessageBox.Show("Import Geo data is not implemented yet.");
            }
        }

        /// <summary>
        /// Reads all soils from the chosen .soil database and adds those whose name is not already
        /// among the resource soils. The name check is exact and case-sensitive: with "Clay"
        /// present and "Clay" and "Sand" in the database, only "Sand" is added. A second soil with
        /// the same name in the database is also skipped, because the first has already been added.
        /// </summary>
        public void ImportSoils()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = LocalizationManager.GetTranslatedText(GetType(), "ImportSoils");
            openFileDialog.Filter = "DSoilModel databases (*.soil)|*.soil";
            if (openFileDialog.ShowDialog(mainForm) == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Publishing is paused so each Add raises no event; the finally block resumes it
                // even if reading fails, and a single DataListModified follows on success.
                DataEventPublisher.IsDataEventPublishStopped = true;
                try
                {
                    var soilModelDatabase = new SoilModelDatabase();
                    soilModelDatabase.Open(openFileDialog.FileName);

                    SoilList soilList = soilModelDatabase.ReadSoils();
                    foreach (Soil soil in soilList.Soils)
                    {
                        if (StabilityModel.SoilModel.ResourceSoils.All(s => s.Name != soil.Name))
                        {
                            StabilityModel.SoilModel.ResourceSoils.Add(soil);
                        }
                    }
                }
                finally
                {
                    DataEventPublisher.IsDataEventPublishStopped = false;
                }
                DataEventPublisher.DataListModified(StabilityModel.SoilModel.ResourceSoils);

                Cursor.Current = Cursors.Default;
            }
        }

        [Translation("Location")]
        public void ExportLocation()
        {
            // Transformer use is switched off for the dialog and serialization and switched back
            // on afterwards. The location info is built from the current stability model and
            // written as XML to the chosen file; the menu item is visible only for a user
            // calculation model.
            TransformerManager.UseTransformer = false;

            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "location files|*.locx";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                StabilityDikeLocationInfo info = mStabApplication.GetStabilityDikeLocationInfo(mStabApplication.MStabProjects.Stability);
                var xmlSerializer = new XmlSerializer();

                xmlSerializer.Serialize(info, saveFileDialog.FileName);
            }

            TransformerManager.UseTransformer = true;
        }

        private MStabProject Project
        {
            // All private model properties read through the application's current project, which
            // Assign sets.
            get { return mStabApplication.MStabProjects; }
        }

        private StabilityModel StabilityModel
        {
            get { return Project.Stability; }
            set { Project.Stability = value; }
        }

        private SlidingModel SlidingModel
        {
            get { return Project.SlidingData; }
            set { Project.SlidingData = value; }
        }

        private GeotechnicsModel GeotechnicsModel
        {
            get { return Project.Geotechnics; }
        }

        private SoilModel SoilModel
        {
            get { return Project.SoilModel; }
        }

        private GeometryData GeometryData
        {
            get { return Project.Geometry; }
        }

        public bool UserCalculationModel
        {
            get { return userCalculationModel; }
            set { userCalculationModel = value; }
        }

        /// <summary>
        /// CurrentZone is visible only when more than one zone has a calculated safety factor: with
        /// three zones of which one holds the no-value factor, the count is 2 and the combo shows;
        /// with one zone it hides. Any other property is visible.
        /// </summary>
        public bool IsVisible(string property)
        {
            switch (property)
            {
                case "CurrentZone":
                    return GetCalculatedZones().Count > 1;
                case "ExportLocation":
                    return UserCalculationModel;
            }
            return true;
        }

        /// <summary>
        /// Result is enabled only after a successful calculation; calculation needs zero validation
        /// results and no run in progress; abort is enabled only while the runner is running. Any
        /// other property is enabled.
        /// </summary>
        public bool IsEnabled(string property)
        {
            switch (property)
            {
                case "GetResult":
                    return Project.Result == CalculationResult.Success;
                case "ExecuteCalculationCommand":
                    return RealTimeBackgroundValidator.ValidationResults.Count == 0 && (stabilityModelRunner == null || !stabilityModelRunner.IsRunning);
                case "ExecuteCalculationAbortCommand":
                    return stabilityModelRunner != null && stabilityModelRunner.IsRunning;
            }
            return true;
        }

        /// <summary>
        /// While the running result curve is active its factor is shown; otherwise, after a
        /// successful calculation with at least one zone, the current zone's minimum curve is used;
        /// failing both, "No results". F3 formatting turns 1.23456 into "Safety factor: 1.235".
        /// Other properties return null.
        /// </summary>
        public string GetName(string property)
        {
            switch (property)
            {
                case "GetResult":
                    if (StabilityModel.ResultSlidingCurve != null && StabilityModel.ResultSlidingCurve.Running)
                    {
                        return "Safety factor: " + StabilityModel.ResultSlidingCurve.SafetyFactor.ToString("F3");
                    }
                    if (Project.Result == CalculationResult.Success && Project.SlidingData.SafetyZones.Count > 0)
                    {
                        if (MinimumSafetyCurve != null)
                        {
                            return "Safety factor: " + MinimumSafetyCurve.SafetyFactor.ToString("F3");
                        }
                    }
                    return "No results";
            }
            return null;
        }

        [DescriptionAttribute("The currently selected zone")]
        [LabelAttribute("Current Zone")]
        public Zone CurrentZone
        {
            get { return SlidingModel.CurrentZone; }
            set { SlidingModel.CurrentZone = value; }
        }

        /// <summary>
        /// Reads through CurrentZone, which in turn needs SlidingModel to be set.
        /// </summary>
        private SlidingCurve MinimumSafetyCurve
        {
            get { return CurrentZone.MinimumSafetyCurve; }
        }

        /// <summary>
        /// The descriptive queries below return fixed values: no description, an empty category,
        /// Trivial impact, no format and no unit, whatever property is asked.
        /// </summary>
        public string GetDescription(string property)
        {
            return null;
        }
        public string GetCategory(string property)
        {
            return "";
        }

        public Impact? GetImpact(string property)
        {
            // Every property of the plugin reports Trivial impact.
            return Impact.Trivial;
        }

        public string GetFormat(string property)
        {
            return null;
        }

        public UnitType? GetUnit(string property)
        {
            return null;
        }

        /// <summary>
        /// Supplies the zone combo's choices; any other property has no domain and gets null.
        /// </summary>
        public ICollection GetDomain(string property)
        {
            switch (property)
            {
                case "CurrentZone":
                    {
                        return GetCalculatedZones();
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns an empty array when there is no sliding data; otherwise the zones whose safety
        /// factor is not almost equal to the no-value constant. Each call also sets
        /// Zone.DefaultSafetyZone to that constant.
        /// </summary>
        private ICollection GetCalculatedZones()
        {
            if (SlidingModel == null)
            {
                return new string[0];
            }
            
            double noValueSafetyFactor = Quarovan.Stability.Calculation.Constants.NoValueSafetyFactor;
            Zone.DefaultSafetyZone = noValueSafetyFactor;        

            return SlidingModel.SafetyZones.Where(z => !z.SafetyFactor.AlmostEquals(noValueSafetyFactor)).ToList();
        }

        /// <summary>
        /// Must be set before Configure, which is the only place its value takes effect.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
    }
}
