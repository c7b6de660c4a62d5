/*
 * Connects the stability module to the host main form. Configure does all the work by calling
 * three private helpers and then adding two XML handlers. The first helper attaches
 * property-editing tabs to the form's DynamicPropertyControl for model and result types. The
 * second maps those types to drawing classes in the geometry editor's SpatialEditor. The third
 * builds report layouts and registers them with the static ReportManager. The instance keeps no
 * fields, so the plugin holds no state between calls and Assign has nothing to copy.
 */
using System.Windows.Forms;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.IO.Xml;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    [Impact(Impact.None)]
    public class StabilityPlugin : IMainFormPlugin
    {
        /// <summary>
        /// Property controls and shapes are registered on objects reached through mainForm, while
        /// reports and XML handlers go to static registrars. No step uses a value produced by
        /// another step.
        /// </summary>
        public void Configure(MainForm mainForm)
        {
            RegisterCustomPropertyControls(mainForm);
            RegisterShapeTypes(mainForm.GeometryEditor.SpatialEditor);
            RegisterReports();
            XmlHandler.RegisterHandler(new StabilityXmlHandler());
            XmlHandler.RegisterHandler(new StabilitySurfaceLineXmlHandler());
        }

       
        /// <summary>
        /// Left empty because the plugin has no fields that could take values from source.
        /// </summary>
        public void Assign(object source)
        {}

        

        /// <summary>
        /// Builds one Report per type, fills it with items that name properties as strings, and
        /// registers it with ReportManager keyed by that type. Because the names are plain strings,
        /// renaming a property on StabilityModel or the result types is not caught at compile time
        /// and must be changed here by hand.
        /// </summary>
        private void RegisterReports()
        {
            // report capability of model
            Report modelReport = new Report();
            // Only ModelOption is named for the Description item, while the Properties item below
            // starts with ModelOption and lists more settings.
            modelReport.Add(ReportItemType.Description, typeof(StabilityModel), "ModelOption");
            // Names with a dot, such as SlipPlaneConstraints.SlipPlaneMinDepth, are paths into a
            // nested object rather than members of StabilityModel itself.
            modelReport.Add(ReportItemType.Properties, typeof(StabilityModel), "ModelOption", "Measurement",
                "SlipPlaneConstraints.SlipPlaneMinDepth",
                "SlipPlaneConstraints.SlipPlaneMinLength",
                "RequestedNumberOfSlices", "IsEndSectionFrictionUsed", "SearchAlgorithm", "PreciseGA", "MoveGrid");
            // Unlike the Add calls, AddProperties takes no ReportItemType and lists the collection
            // and sub-object members of the model.
            modelReport.AddProperties(typeof(StabilityModel), "GeneticAlgorithmOptions",
                                      "SoilSurfaces", "StressCurves", "BondStressCurves", 
                                      "LineLoads", "UniformLoads", "Geotextiles", 
                                      "Nails", "ForbiddenLinesList", "TreeOnSlope", 
                                      "Earthquake", "ReferenceLevelLine", "SlipCircle",
                                      "SlipPlaneUpliftVan", "SlipPlanes", "SafetyZoneAreas");
            // Soils is named first, followed by the per-soil names such as Name, the RatioCuPc
            // variants with their stochast counterparts, POP and CuActiveTop.
            modelReport.Add(ReportItemType.Table, typeof(StabilityModel), "Soils", "Name", "RatioCuPc", "RatioCuPcStochast",
                "RatioCuPcActive", "RatioCuPcActiveStochast", "RatioCuPcPassive",
                "RatioCuPcPassiveStochast", "POP", "CuActiveTopStochast", "CuActiveTop");

            // The key is the model type, so this layout is looked up for StabilityModel instances.
            ReportManager.Register(typeof(StabilityModel), modelReport);


            // A sliding curve report lists only its slices, whereas the circle report below also
            // lists its geotextile results.
            Report slidingCurveReport = new Report();
            slidingCurveReport.AddProperties(typeof(SlidingCurve), "Slices");
            ReportManager.Register(typeof(SlidingCurve), slidingCurveReport);


            // report capability of sliding circle
            Report slidingCircleReport = new Report();
            // This Properties item passes no property names, unlike the Properties item of the
            // model report.
            slidingCircleReport.Add(ReportItemType.Properties, typeof (SlidingCircle));
            slidingCircleReport.AddProperties(typeof(SlidingCircle), "GeotextileResults", "Slices");
            ReportManager.Register(typeof(SlidingCircle), slidingCircleReport);

            // report capability of sliding area
            Report zoneReport = new Report();
            // Zones report their safety factor and minimum safety curve.
            zoneReport.AddProperties(typeof(Zone), "SafetyFactor", "MinimumSafetyCurve");
            ReportManager.Register(typeof(Zone), zoneReport);

            // report capability of sliding model
            Report stabilityModelReport = new Report();
            // A sliding model reports only its SafetyZones collection.
            stabilityModelReport.AddProperties(typeof(SlidingModel), "SafetyZones");
            ReportManager.Register(typeof(SlidingModel), stabilityModelReport);
            // The three slip circle search inputs, the fixed point, the grid and the tangent line,
            // are reported as properties of SlipCircle.
            Report slipCircleReport = new Report();
            slipCircleReport.AddProperties(typeof(SlipCircle), "SlipCircleFixedPoint",             
                "SlipCircleGrid",
                "SlipCircleTangentLine");
            ReportManager.Register(typeof(SlipCircle), slipCircleReport);
        }

        /// <summary>
        /// This method is intended to register the PropertyControls on the MainForm. 
        /// </summary>
        private void RegisterCustomPropertyControls(MainForm mainForm)
        {
            // Each of the three profile types gets its own new GeometryStringControl instance
            // rather than a shared one.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(ReferenceLevelLine), new GeometryStringControl());
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(RestProfile), new GeometryStringControl());
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(SafeProfile), new GeometryStringControl());

            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(LineLoad), new LineLoadControl());
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(Nail), new NailControl());
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(ForbiddenLines), new ForbiddenLineControl());
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(Geotextile), new GeotextileControl());
            // StabilityModel gets two tabs, the model options dialog and the calculation options
            // dialog.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof (StabilityModel),
                                                                            new ModelOptionsDialog(), new CalculationOptionsDialog());
            // The property is chosen with a lambda instead of a string, so a rename of
            // GeneticAlgorithmOptions is checked by the compiler.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForProperty<StabilityModel>(
                model => model.GeneticAlgorithmOptions, new GeneticAlgorithmOptionsDialog());

            // Location and StabilityLocation get generic controls from PropertyControlFactory
            // instead of hand-written ones.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(Location), PropertyControlFactory<Location>.GetPropertyControl());
            
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(StabilityLocation), PropertyControlFactory<StabilityLocation>.GetPropertyControl());


            PropertyControl propertyControlConstraints = PropertyControlFactory<SlipPlaneConstraints>.GetPropertyControl();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(SlipPlaneConstraints), propertyControlConstraints);

            var slipPlaneControl = new SlipPlaneControl();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(SlipPlane), slipPlaneControl);

            // This instance is bound to DegreeofConsolidationMatrix. SoilLayer2D below gets a
            // separate new DegreeOfConsolidationPropertyControl.
            var degreeOfConsolidationPropertyControl = new DegreeOfConsolidationPropertyControl();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof (DegreeofConsolidationMatrix), degreeOfConsolidationPropertyControl);

            var soilSurfaceControl = new SoilSurfacePropertyControl();

            // SoilLayer2D gets three tabs here, and the stress curve control below adds one more
            // through BuildPropertyControlTabForTypes.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof (SoilLayer2D),
                                                                            soilSurfaceControl,
                                                                            new SoilSurfacePointsControl(),
                                                                            new DegreeOfConsolidationPropertyControl());

            var stressControl = new SoilStressCurveControl();
            // BuildPropertyControlTabForTypes takes the control first and then any number of
            // types, the reverse of BuildPropertyControlTabsForType.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabForTypes(stressControl, typeof(SoilLayer2D));

            var earthQuakeDialog = new EarthquakeDialog();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(Earthquake), earthQuakeDialog);

            var uniformLoadControl = new UniformLoadControl();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(UniformLoad), uniformLoadControl);
            var treeOnSlopeControl = new TreeOnSlopeControl();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(TreeOnSlope), treeOnSlopeControl);

            var slipCircleDialog = new SlipCircleDialog();
            // One SlipCircleDialog instance serves five types: the grid, the circle, the tangent
            // line, the fixed point and the uplift-Van slip plane.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabForTypes(slipCircleDialog, typeof(SlipCircleGrid),
                                                                            typeof(SlipCircle), typeof(SlipCircleTangentLine), typeof(SlipCircleFixedPoint), typeof(SlipPlaneUpliftVan));

            var horizontalBalanceControl = new HorizontalBalanceControl();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabForTypes(horizontalBalanceControl, typeof(HorizontalBalance));

            // Results
            var slidingInfluenceFactorControl = new InfluenceFactorsDialog();
            var sliceForcesControl = new SliceForcesDialog();
            // Both result dialogs are shared by the same six result types, so each of these types
            // gets an influence factor tab and a slice forces tab.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabForTypes(slidingInfluenceFactorControl, typeof(SlidingCircle),typeof(SlidingDualCircle), typeof(SlidingPlane), typeof(SlidingHorizontalPlane), typeof (SlidingCurve), typeof (Slice));
            mainForm.DynamicPropertyControl.BuildPropertyControlTabForTypes(sliceForcesControl, typeof(SlidingCircle), typeof(SlidingDualCircle), typeof(SlidingPlane), typeof(SlidingHorizontalPlane), typeof (SlidingCurve), typeof (Slice));
            var sliceDialog = new SliceDialog();
            // SliceDialog covers the same types plus SlidingSimpleCurve and SlidingModel, which
            // get no influence factor or slice forces tab.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabForTypes(sliceDialog, typeof(SlidingCircle), typeof(SlidingDualCircle), typeof(SlidingPlane), typeof(SlidingHorizontalPlane), 
            typeof (SlidingCurve), typeof (Slice), typeof(SlidingSimpleCurve), typeof(SlidingModel));

            var stressInGeometryControl = new StressInGeometryPropertyControl();
            // The remaining result and settings types each get one dedicated control instance.
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(StressesInGeometry), stressInGeometryControl);
            var zoneAreaControl = new ZoneAreaDialog();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(ZoneAreas), zoneAreaControl);
            var probabilisticDefaultsDialog = new ProbabilisticDefaultsDialog();
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(ProbabilisticDefaults), probabilisticDefaultsDialog);

          }

        /// <summary>
        /// Maps each model type to the drawing class that shows it. Shape options are then set
        /// through GetShapeInfo, keyed by the drawing type, and each such call follows the
        /// registration of that drawing type.
        /// </summary>
        private void RegisterShapeTypes(SpatialEditor spatialEditor)
        {
            spatialEditor.RegisterShapeType(typeof(SoilLayer2D), typeof(DrawingSoilSurface));
            // Soil layers are drawn with their user label shown.
            spatialEditor.GetShapeInfo(typeof(DrawingSoilSurface)).UserLabelVisible = true;
            spatialEditor.RegisterShapeType(typeof(Geotextile), typeof(DrawingGeoTextile));
            spatialEditor.RegisterShapeType(typeof(SlipPlane), typeof(DrawingSlipPlane));
            spatialEditor.RegisterShapeType(typeof(ReferenceLevelLine), typeof(DrawingReferenceLevel));
            spatialEditor.RegisterShapeType(typeof(SlipCircleGrid), typeof(DrawingGrid));
            spatialEditor.RegisterShapeType(typeof(SlipCircleTangentLine), typeof(DrawingTangentLine));
            spatialEditor.RegisterShapeType(typeof(SlipCircleFixedPoint), typeof(DrawingFixedPoint));
            spatialEditor.RegisterShapeType(typeof(HorizontalBalance), typeof(DrawingHorizontalBalance));
            spatialEditor.RegisterShapeType(typeof(ForbiddenLines), typeof(DrawingForbiddenLine));
            spatialEditor.RegisterShapeType(typeof(StressesInGeometry), typeof(DrawingStressInGeometry));
            // Stress-in-geometry shapes have UserVisible set to false but keep their label
            // visible.
            spatialEditor.GetShapeInfo(typeof(DrawingStressInGeometry)).UserVisible = false;
            spatialEditor.GetShapeInfo(typeof(DrawingStressInGeometry)).UserLabelVisible = true;
            spatialEditor.RegisterShapeType(typeof(LineLoad), typeof(DrawingLineLoad));
            spatialEditor.RegisterShapeType(typeof(Nail), typeof(DrawingNail));
            spatialEditor.RegisterShapeType(typeof(TreeOnSlope), typeof(DrawingTreeOnSlope));
            spatialEditor.RegisterShapeType(typeof(UniformLoad), typeof(DrawingUniformLoad));
            spatialEditor.RegisterShapeType(typeof(SlidingModel), typeof(DrawingSlidingModel));
            // The sliding model drawing is registered with editing disabled.
            spatialEditor.GetShapeInfo(typeof(DrawingSlidingModel)).AllowEdit = false;
            spatialEditor.RegisterShapeType(typeof(SlidingCircle), typeof(DrawingSlidingCircle));
            spatialEditor.GetShapeInfo(typeof(DrawingSlidingCircle)).UserLabelVisible = true;
            spatialEditor.RegisterShapeType(typeof(SlidingCurve), typeof(DrawingBaseSlidingCurve));
            spatialEditor.GetShapeInfo(typeof(DrawingBaseSlidingCurve)).UserLabelVisible = true;
            spatialEditor.RegisterShapeType(typeof(SlidingDualCircle), typeof(DrawingSlidingDualCircle));
            spatialEditor.GetShapeInfo(typeof(DrawingSlidingDualCircle)).UserLabelVisible = true;
            spatialEditor.RegisterShapeType(typeof(SlidingPlane), typeof(DrawingSlidingPlane));
            spatialEditor.GetShapeInfo(typeof(DrawingSlidingPlane)).UserLabelVisible = true;
            // SlidingHorizontalPlane reuses DrawingSlidingPlane, so it shares the shape info whose
            // label setting is made just above.
            spatialEditor.RegisterShapeType(typeof(SlidingHorizontalPlane), typeof(DrawingSlidingPlane));
            // This is the only registration that passes a third argument, the text "Sliding
            // curve".
            spatialEditor.RegisterShapeType(typeof (SlidingSimpleCurve), typeof (DrawingSlidingSimpleCurve),
                                            "Sliding curve");
            spatialEditor.GetShapeInfo(typeof (DrawingSlidingSimpleCurve)).UserLabelVisible = true;
            // The two profile types are registered without further shape info settings.
            spatialEditor.RegisterShapeType(typeof (RestProfile), typeof (DrawingRestProfile));
            spatialEditor.RegisterShapeType(typeof (SafeProfile), typeof (DrawingSafeProfile));
            
        }

    }
}
