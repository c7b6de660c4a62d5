/*
 * Holds the input of one slope-stability calculation: soil profile and geometry, surface line,
 * loads, nails, geotextiles, forbidden lines, search grids, and the search and probabilistic
 * settings. The constructor gives owned objects this model as owner and subscribes three handlers
 * to the static DataEventPublisher; Dispose removes those handlers. Create adds, names and
 * announces new objects. Remove tries each kind of object in a fixed order, and HandleDelete
 * resets grids and cascades point deletions. Most setters bracket their change with BeforeChange
 * and AfterChange, and the handlers rebuild derived data, such as the stochast list and the
 * consolidation matrix, from those notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.GeotechnicalGeometry;
using Quarovan.Geotechnics.Mechanisms;
using Quarovan.Geotechnics.Validation;
using Quarovan.Mathematics;
using Quarovan.Probabilistic;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.Data;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Language;
using Quarovan.Standard.Project;
using Quarovan.Standard.Units;
using Quarovan.Standard.Validation;
using Quarovan.Geotechnics.WaternetCreator;
using Point3D = Quarovan.Mathematics.Point3D;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The stability model in MDESTA.
    /// </summary>
    [Impact(Impact.Trivial)]
    public class StabilityModel : IGeometryBuilderListeners, ISoilPropertyManager, IDescriptive, IDomain, IVisibleEnabled, IDisposable
    {
        /// <summary>
        /// Created in the constructor with this model. Every Validate method and every error-list
        /// property below reads the current model state through this one instance.
        /// </summary>
        private readonly StabilityModelValidator validator;

        /// <summary>
        /// The model-owned collections: Create appends to them and the Remove helpers take items
        /// out again. Each change is published through DataListModified, so views of these lists
        /// refresh.
        /// </summary>
        private readonly List<ForbiddenLines> forbiddenLinesList = new List<ForbiddenLines>();
        private readonly List<Geotextile> geotextiles = new List<Geotextile>();
        private readonly List<LineLoad> lineLoads = new List<LineLoad>();
        /// <summary>
        /// Nails are kept in a DelegatedList like the slip planes, but no add hook is set for them
        /// in the constructor.
        /// </summary>
        private readonly DelegatedList<Nail> nails = new DelegatedList<Nail>();
        /// <summary>
        /// The constructor sets AddSlipPlane as this list's AddMethod, so each slip plane added
        /// here gets this model as owner and joins the surface-line attacher's point providers.
        /// </summary>
        private readonly DelegatedList<SlipPlane> slipPlaneList = new DelegatedList<SlipPlane>();
        /// <summary>
        /// Cache behind the Stochasts property. It is filled on first read, and the handlers
        /// rebuild it when the soil list changes or refresh it when a soil changes.
        /// </summary>
        private readonly List<Stochast> stochasts = new List<Stochast>();
        private readonly List<UniformLoad> uniformLoadsData = new List<UniformLoad>();
        
        private Project projectInfo = new Project();
        /// <summary>
        /// Replaced only through ConsolidationLoad, whose setter swaps the old load for the new one
        /// among the consolidation matrix's consolidators.
        /// </summary>
        private UniformLoad consolidationLoad = new UniformLoad();
        private readonly DegreeofConsolidationMatrix consolidationMatrix = new DegreeofConsolidationMatrix();
        /// <summary>
        /// Starts dirty so the first read of ConsolidationMatrix builds it. It is set dirty again
        /// when the soil profile is replaced or its layer list changes, and it is cleared by
        /// UpdateConsolidationMatrix.
        /// </summary>
        private bool consolidationMatrixDirty = true;
        /// <summary>
        /// Generator for the automatic circle grid, Spencer slip planes and zones, used by
        /// UpdateAutomaticDefinitions. It is also handed the surface line, the soil profile and the
        /// grid orientation whenever these are set.
        /// </summary>
        internal RTOCalculationgrid rtoCalculationgrid;
        private bool autoGenerateGeneticSpencer;
        private Nail defaultNail = new Nail();
        private ShearStrengthModel defaultShearStrengthModel = ShearStrengthModel.DrySoilWeightCPhi;
        private Earthquake earthquake = new Earthquake();
        /// <summary>
        /// The surface line this model created itself. Only that line is disposed, either by
        /// Dispose or when SurfaceLine2 is given a different line; lines set from outside are never
        /// disposed here.
        /// </summary>
        private IDisposable createdSurfaceLineToDispose;
        /// <summary>
        /// Holds the last slip-plane number used, because Create pre-increments it. The other name
        /// counters hold the next number to use instead.
        /// </summary>
        private long curveDescriptionCounter;
        private ReliabilityAnalysisOption defaultInputModeAnalysisOption;
        /// <summary>
        /// Next number for forbidden-line names. RenumberGeometryObjects resets it, and
        /// UpdateCounters recomputes it from the existing names.
        /// </summary>
        private long forbiddenLineCounter = 1;
        private bool generateSlipPlane;
        private bool hasGeotextile;
        private bool hasNails;
        private bool hasZonePlot;
        private HorizontalBalance horizontalBalance;
        private bool isEndSectionFrictionUsed;
        private LevenbergMarquardtOptions levenbergMarquardtOptions = new LevenbergMarquardtOptions();
        /// <summary>
        /// Next number for line-load names. Create post-increments it, DecrementIndex steps it
        /// back, and UpdateCounters recomputes it.
        /// </summary>
        private long lineLoadDescriptionCounter = 1;
        private StabilityLocation location = new StabilityLocation();
        /// <summary>
        /// Default angle in degrees. The MaxAllowedAngleBetweenSlices property limits it to 0 to
        /// 180.
        /// </summary>
        private double maxAllowedAngleBetweenSlices = 60;
        /// <summary>
        /// Default slice width in metres. The MaximumSliceWidth property accepts 0.01 to 100.
        /// </summary>
        private double maximumSliceWidth = 1.0;
        private ModelOptions modelOption = ModelOptions.Bishop;
        private Measurement measurement = Measurement.Metric;
        private bool moveGrid = true;
        private NailLateralStress nailLateralStress;
        private NailShearStress nailShearStress;
        private readonly List<MultiplicationFactorOnCPhiForUplift> multiplicationFactorsCPhiForUpliftList = new List<MultiplicationFactorOnCPhiForUplift>();
        private long nailDescriptionCounter = 1;
        /// <summary>
        /// Default of 50 moves. The NumberOfGridMoves property accepts 0 to 1000.
        /// </summary>
        private int numberOfGridMoves = 50;
        /// <summary>
        /// Highest soil count seen so far by OnPublisherChanged. It only ever grows there.
        /// </summary>
        private int previousSoilCount;
        private double preconsolidationStressModelFactor = 1;
        private bool preciseGA;
        private ProbabilisticCalculationType probabilisticCalculationType = ProbabilisticCalculationType.Probabilistic;
        private ProbabilisticDefaults probabilisticDefaults = new ProbabilisticDefaults();
        private StressesInGeometry stressesInGeometry;
        private CalculationModel calculationModel = CalculationModel.Bishop;
        private ReferenceLevelLine referenceLevelLine;
        /// <summary>
        /// A fraction. The RequiredForcePointsInSlices property limits it to 0 to 1.
        /// </summary>
        private double requiredForcePointsInSlices = 0.8;
        private readonly SlidingSimpleCurve resultSlidingCurve = new SlidingSimpleCurve();
        private SearchAlgorithm searchAlgorithm;
        private SliceData sliceData = new SliceData();
        private SlipCircle slipCircle = new SlipCircle();
        private int slipInterval;
        private SlipPlanePosition slipPlanePosition = SlipPlanePosition.High;
        private SlipPlaneUpliftVan slipPlaneUpliftVan = new SlipPlaneUpliftVan(); //Van is constructed because slipPlaneUpliftVan's errors are check during validation
        private SlipPlaneConstraints slipplaneConstraints = new SlipPlaneConstraints();
        private readonly StabilityTransformer stabilityTransformer = new StabilityTransformer();
        private double startValueSafetyFactor = 1;
        private readonly GeometryPointStringAttacher surfaceLineAttacher = new GeometryPointStringAttacher();
        private Quarovan.Geotechnics.SoilModel soilModel = new Quarovan.Geotechnics.SoilModel();
        private Quarovan.Geotechnics.SoilProfile2D soilProfile = new Quarovan.Geotechnics.SoilProfile2D();
        private long soilSurfaceDescriptionCounter = 1;
        private SurfaceLine2 surfaceLine2;
        /// <summary>
        /// Two points per traversal position by default, and the property's minimum is 2.
        /// GeneratedPlanes raises this value to the power of the first slip plane's point count.
        /// </summary>
        private int traversalGridPoints = 2;
        private TreeOnSlope treeOnSlope;
        private long uniformLoadDescriptionCounter = 1;
        /// <summary>
        /// Re-entrancy guard for UpdateAutomaticDefinitions. It is set while the waternet is being
        /// updated, so change events raised by that update cannot start a second update.
        /// </summary>
        private bool updatingWaternet;
        private Quarovan.Geotechnics.GeotechnicsModel geotechnicsData = new Quarovan.Geotechnics.GeotechnicsModel();
        private readonly Quarovan.Geotechnics.WaternetCreator.WaternetCreator waternetCreator = new Quarovan.Geotechnics.WaternetCreator.WaternetCreator();
        /// <summary>
        /// Deterministic, with mean 1.0 by default. ModelUncertaintyParameter only edits its mean,
        /// and UpdateStochasts appends it to the stochast list on every rebuild.
        /// </summary>
        private Stochast modelUncertaintyParameterStochast = new Stochast("ModelUncertaintyParameter",
                                                                          DistributionType.Deterministic, 1.0);
        private ZoneAreas zoneAreas = new ZoneAreas();

        /// <summary>
        /// Initializes a new instance of the <see cref="StabilityModel"/> class.
        /// </summary>
        public StabilityModel()
        {
            // A new model starts with no sliding model, no minimum-safety result, and no stresses
            // created.
            SlidingModel = null;
            OnlyMinimumSafetyCurve = false;
            MinimumSafetyCurve = null;
            // The validator keeps this instance and reads the model's fields whenever one of its
            // checks runs.
            validator = new StabilityModelValidator(this);
            IsStressCreated = false;

            // These subscriptions are on a static publisher, so they keep this model reachable and
            // reacting to every published change until Dispose removes them again.
            DataEventPublisher.OnChanged += OnPublisherChanged;
            DataEventPublisher.OnDataListModified += DataEventPublisher_OnDataListModified;
            DataEventPublisher.OnAfterChange += OnAfterChangePublisher;

            // Owned objects are given this model as owner here. Setters such as Location,
            // SlipCircle and SafetyZoneAreas repeat this step whenever the object is replaced.
            location.StabilityModel = this;

            // A new model starts with an empty surface line whose characteristic points need not
            // lie on its geometry. The SurfaceLine2 getter later fills that geometry from the
            // profile's surface line.
            SurfaceLine2 = new SurfaceLine2()
                               {
                                   CharacteristicPoints =
                                       {
                                           GeometryMustContainPoint = false
                                       },
                                   Geometry = new LocalizedGeometryPointString(),
                               };

            // Remembered so that only the line created here is disposed later, by Dispose or by
            // the SurfaceLine2 setter.
            createdSurfaceLineToDispose = surfaceLine2;

            rtoCalculationgrid = new RTOCalculationgrid(this);
            zoneAreas.StabilityModel = this;
            slipPlaneUpliftVan.StabilityModel = this;
            slipCircle.StabilityModel = this;
            // Each plane added to slipPlaneList goes through AddSlipPlane, which sets its owner
            // and adds it to the surface-line attacher's point providers.
            slipPlaneList.AddMethod = AddSlipPlane;
            
            slipPlaneUpliftVan.StabilityModel = this;
            
            // The model-uncertainty stochast belongs to this model. The consolidation load starts
            // with the name "Load".
            modelUncertaintyParameterStochast.Owner = this;
            consolidationLoad.Name = "Load";

            // The transformer needs the model to compute transformed values.
            // UpdateProbabilisticTransformer decides when TransformerManager actually uses it.
            stabilityTransformer.StabilityModel = this;

            //On a new StabilityModel, this is the default setting
            surfaceLineAttacher.SurfaceLineProvider = GeometryData;
            // Registers this model as the listener for the default geometry, so geometry edits
            // call back into this model's IGeometryBuilderListeners methods.
            soilProfile.AddGeometryListener(GeometryType.DefaultGeometry, this);

            // Geometry reads the soil profile's geometry, so the waternet model works on the same
            // geometry object as the profile.
            geotechnicsData.Geometry = Geometry;

            // Genetic search options start with seed 1.
            GeneticAlgorithmOptions = new GeneticAlgorithmOptions { Seed = 1 };
        }

        /// <summary>
        /// Creates the new soil surface.
        /// </summary>
        /// <param name="aNewSurface">a new surface.</param>
        /// <returns>new SoilSurface object.</returns>
        public SoilLayer2D CreateSoilSurface(GeometrySurface aNewSurface)
        {
            // A surface bounded by the same curves as an existing layer reuses that layer.
            // Recreating geometry therefore neither duplicates layers nor loses their soil, and
            // nothing is published in that case.
            SoilLayer2D existingSoilSurface = GetExistingSoilSurface(aNewSurface);
            if (existingSoilSurface != null) return existingSoilSurface;

            // The BeforeChange/AfterChange pair on "SoilSurfaces" brackets the whole addition, so
            // listeners see it as one change of the model.
            DataEventPublisher.BeforeChange(this, "SoilSurfaces");

            var newSurface = new SoilLayer2D();
            newSurface.GeometricObject = aNewSurface;
            // Create adds the layer to the profile's surfaces and names it "Soil surface N" from
            // the soil-surface counter.
            Create(newSurface);

            //soil profile die aan soil surface gebonden is.
            if (soilModel.DefaultStabilitySoilMaterial != null)
            {
                // A new layer takes the soil model's default material when one is set. Otherwise
                // its soil stays unset, and the layer counts in NonMaterialSurfaceCount.
                newSurface.Soil = soilModel.DefaultStabilitySoilMaterial;
            }

            DataEventPublisher.Changed(newSurface);

            DataEventPublisher.AfterChange(this, "SoilSurfaces");
            return newSurface;
        }
        
        /// <summary>
        /// Returns an existing soil surface where all curves are found in the new surface
        /// </summary>
        /// <param name="newSurface"></param>
        /// <returns></returns>
        public SoilLayer2D GetExistingSoilSurface(GeometrySurface newSurface)
        {
            // A layer matches when its outer loop has as many curves as the new loop and each of
            // its curves is also in the new loop. Order does not matter, so curves {a, b, c} match
            // {c, a, b}. Inner loops are not compared. The first matching layer is returned, or
            // null when none matches.
            foreach (SoilLayer2D soilLayer in soilProfile.Surfaces)
            {
                if (soilLayer.GeometrySurface.OuterLoop.CurveList.Count == newSurface.OuterLoop.CurveList.Count)
                {
                    bool allSegmentsExist = true;
                    foreach (GeometryCurve segment in soilLayer.GeometrySurface.OuterLoop.CurveList)
                    {
                        if (!newSurface.OuterLoop.CurveList.Contains(segment))
                        {
                            allSegmentsExist = false;
                            break;
                        }
                    }
                    if (allSegmentsExist)
                    {
                        return soilLayer;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Sorts the pointlist by x coordinate. Uses bubble sort because the list will aleady be ordered.
        /// </summary>
        /// <param name="pointList">List of points of SurfaceLine</param>
        public void SortPointListX(ref List<GeometryPoint> pointList)
        {
            // Bubble sort: after the pass with bound i, the largest X among positions 0 to i sits
            // at position i, so each outer step shrinks the range by one. An already ordered list
            // swaps nothing, but every pass still runs, about n²/2 comparisons for n points.
            int sortAlternator = pointList.Count;
            for (int i = sortAlternator - 1; i >= 0; i--)
            {
                for (int j = 1; j <= i; j++)
                {
                    // The >= comparison also swaps neighbours with equal X.
                    if (pointList[j - 1].X >= pointList[j].X)
                    {
                        GeometryPoint tmp = pointList[j - 1];
                        pointList[j - 1] = pointList[j];
                        pointList[j] = tmp;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the delete.
        /// </summary>
        /// <param name="list">The list</param>
        /// <returns>Indication whether delete was successful.</returns>
        public bool HandleDelete(List<IGeometryObject> list)
        {
            // Walks through each deleted object and resets or removes whatever depends on it.
            // Objects of kinds not listed here are passed on as a whole to Remove(list) when none
            // was handled. The method returns true whatever happens.
            bool handled = false;
            foreach (IGeometryObject currentitem in list)
            {
                var currentGeometryPoint = currentitem as GeometryPoint;
                if (currentGeometryPoint != null)
                {
                    // The index of the point is taken from the plane that contains it; when
                    // several planes do, the last one wins. The point at that same index is then
                    // removed from every slip plane, so planes that had equal point counts still
                    // do afterwards.
                    int pointDeleteIndex = -1;
                    foreach (SlipPlane curve in SlipPlanes)
                    {
                        if (curve.Points.Contains(currentGeometryPoint))
                        {
                            pointDeleteIndex = curve.Points.IndexOf(currentGeometryPoint);
                        }
                    }
                    if (pointDeleteIndex > -1)
                    {
                        for (int idx = 0; idx < SlipPlanes.Count; idx++)
                        {
                            // Each point removal is published as a deletion before the point
                            // leaves its plane.
                            DataEventPublisher.Delete(SlipPlanes[idx].Points[pointDeleteIndex]);
                            SlipPlanes[idx].AddOrRemoveListObject(SlipPlanes[idx].Points[pointDeleteIndex], false);
                            // A plane left with a single point no longer forms a line. Its last
                            // point leaves the geometry and the plane itself is removed; idx--
                            // makes the loop revisit this index, which now holds the next plane.
                            if (SlipPlanes[idx].Points.Count <= 1)
                            {
                                DataEventPublisher.Delete(SlipPlanes[idx].Points[0]);
                                GeometryData.Remove(SlipPlanes[idx].Points[0], false);
                                Remove(SlipPlanes[idx], false);
                                idx--;
                            }
                        }
                    }

                    // Forbidden lines that start or end at the deleted point are removed. idx--
                    // keeps the next line from being skipped after the list shifts down.
                    for (int idx = 0; idx < ForbiddenLinesList.Count; idx++)
                    {
                        if (ForbiddenLinesList[idx].StartPoint == currentGeometryPoint ||
                            ForbiddenLinesList[idx].EndPoint == currentGeometryPoint)
                        {
                            ForbiddenLines forbiddenLine = ForbiddenLinesList[idx];
                            Remove(forbiddenLine, false);
                            idx--;
                        }
                    }

                    // The point is removed from the reference level line by its index, and its
                    // deletion is published.
                    if (ReferenceLevelLine != null)
                    {
                        int index = -1;
                        if (ReferenceLevelLine.Points.Contains(currentGeometryPoint))
                        {
                            index = ReferenceLevelLine.Points.IndexOf(currentGeometryPoint);
                        }

                        if (ReferenceLevelLine.Points.Contains(currentGeometryPoint))
                        {
                            referenceLevelLine.Points.RemoveAt(index);
                            DataEventPublisher.Delete(currentGeometryPoint);
                        }
                    }

                    // Every point in the deleted list is compared with each geotextile's start and
                    // end. A geotextile that matches is removed and the index is stepped back, so
                    // the next geotextile is still checked.
                    if (Geotextiles.Count >= 1)
                    {
                        foreach (IGeometryObject current in list)
                        {
                            for (int geoTextileItem = 0; geoTextileItem < Geotextiles.Count; geoTextileItem++)
                            {
                                if (Geotextiles[geoTextileItem].StartPoint == (current as GeometryPoint) ||
                                    Geotextiles[geoTextileItem].EndPoint == (current as GeometryPoint))
                                {
                                    Geotextile geotextile = Geotextiles[geoTextileItem];
                                    Remove(geotextile, false);
                                    geoTextileItem--;
                                }
                            }
                        }
                    }

                    handled = true;
                }
                else if (currentitem is SoilLayer2D)
                {
                    // When the geometry no longer has any surface, every slip plane is removed
                    // together with the layer.
                    if (GeometryData.Surfaces.Count == 0)
                    {
                        foreach (SlipPlane slipPlane in SlipPlanes)
                        {
                            Remove(slipPlane, false);
                        }
                    }
                    Remove(currentitem, false);
                    handled = true;
                }
                else if (currentitem is SlipPlane)
                {
                    var curve = currentitem as SlipPlane;
                    Remove(curve, false);
                    handled = true;
                }
                else if (currentitem is ForbiddenLines)
                {
                    var line = currentitem as ForbiddenLines;
                    Remove(line, false);
                    handled = true;
                }
                else if (currentitem is HorizontalBalance)
                {
                    // Deleting the calculation area does not drop it. It is reset to zero extent
                    // and NZInterval 1, the values that IsCalculationAreaDefaultValues treats as
                    // unset.
                    var balance = currentitem as HorizontalBalance;
                    balance.XLeft = 0.0;
                    balance.XRight = 0.0;
                    balance.ZBottom = 0.0;
                    balance.ZTop = 0.0;
                    balance.NZInterval = 1;
                    handled = true;
                }
                else if (currentitem is SlipCircleTangentLine)
                {
                    var slipcircletangetline = currentitem as SlipCircleTangentLine;
                    // For the two Uplift models, the tangent line belongs to the Uplift-Van
                    // set-up, whose grids and tangent line are all reset. For the three circle
                    // models, only the tangent line is zeroed.
                    if (modelOption == ModelOptions.UpliftVan || modelOption == ModelOptions.UpliftSpencer)
                    {
                        SetDefaultValuesForSlipPlaneUpliftVan();
                        DataEventPublisher.Changed(SlipPlaneUpliftVan);
                    }
                    else if (modelOption == ModelOptions.Bishop || modelOption == ModelOptions.Fellenius ||
                        modelOption == ModelOptions.BishopProbabilityRandomField)
                    {
                        slipcircletangetline.TangentLineNumber = 0;
                        slipcircletangetline.TangentLineZBottom = 0;
                        slipcircletangetline.TangentLineZTop = 0;

                        if (SlipCircle != null)
                        {
                            DataEventPublisher.Changed(SlipCircle);
                        }
                    }
                    handled = true;
                }
                else if (currentitem is SlipCircleFixedPoint)
                {
                    var ci = currentitem as SlipCircleFixedPoint;
                    // Switching the fixed point off stands for deleting it; its coordinates are
                    // kept.
                    ci.UseFixedPoint = false;
                    DataEventPublisher.Changed(SlipCircle);
                    handled = true;
                }
                else if (currentitem is SlipCircleGrid)
                {
                    // Grids are told apart by the names Create gives them. Either Uplift-Van grid
                    // resets the whole Uplift-Van set-up. The circle grid resets grid, tangent
                    // line and fixed point to the values that IsSlipCircleDefaultValues
                    // recognises.
                    if (currentitem.Name == "Calculation grid - Left" || currentitem.Name == "Calculation grid - Right")
                    {
                        SetDefaultValuesForSlipPlaneUpliftVan();
                        DataEventPublisher.Changed(SlipPlaneUpliftVan);
                    }
                    else if (currentitem.Name == "Calculation Grid")
                    {
                        SlipCircle.SlipCircleGrid.GridXLeft = 0.0;
                        SlipCircle.SlipCircleGrid.GridXNumber = 1;
                        SlipCircle.SlipCircleGrid.GridXRight = 0.0;
                        SlipCircle.SlipCircleGrid.GridZTop = 0.0;
                        SlipCircle.SlipCircleGrid.GridZBottom = 0.0;
                        SlipCircle.SlipCircleGrid.GridZNumber = 1;
                        SlipCircle.SlipCircleGrid.GridZBottom = 0.0;
                        SlipCircle.SlipCircleTangentLine.TangentLineZTop = 0.0;
                        SlipCircle.SlipCircleTangentLine.TangentLineZBottom = 0.0;
                        SlipCircle.SlipCircleTangentLine.TangentLineNumber = 0;
                        SlipCircle.SlipCircleFixedPoint.UseFixedPoint = false;
                        SlipCircle.SlipCircleFixedPoint.XFixed = 0.0;
                        SlipCircle.SlipCircleFixedPoint.ZFixed = 0.0;
                        DataEventPublisher.Changed(SlipCircle); //To set points on screen in mapview  
                    }
                    handled = true;
                }
                else if (currentitem is Geotextile)
                {
                    // The exact-type check means subclasses of Geotextile are not removed here.
                    if (currentitem.GetType() == typeof(Geotextile))
                    {
                        var geotextile = currentitem as Geotextile;
                        Remove(geotextile, false);
                    }
                }
                else if (currentitem is ReferenceLevelLine)
                {
                    Remove(currentitem as GeometryObject, false);
                }

                // Slip planes may have changed in the branches above, so their list is republished
                // after each object whenever any plane remains.
                if (SlipPlanes.Count > 0)
                {
                    DataEventPublisher.DataListModified(SlipPlanes);
                }
            }

            // Only when no object in the list was one of the kinds above does the whole list go to
            // Remove.
            if (!handled)
            {
                Remove(list, false);
            }

            return true;
        }

        /// <summary>
        /// Creates user input slip circles.
        /// Only available when 'main' grid is visible.
        /// </summary>
        /// <param name="vertex3D"></param>
        public void CreateSlipCircle(Point3D vertex3D)
        {
            // The click is converted to local 2D coordinates. The Y of the result is the height
            // used for the grid and the tangent lines.
            Point2D localCoordinate = GeometryData.GetLocalCoordinate(vertex3D);

            // Both branches place a 5 by 5 grid reaching 1 to each side of the click, and five
            // tangent lines from 1 to 4 below the surface at the click's X. Example: a click at
            // (12, 3), with the surface at Z = 2 there, gives grid X 11 to 13, Z 2 to 4, and
            // tangent lines from 1 down to -2.
            if (SlipCircle == null)
            {
                // BeginAction and EndAction group all of these edits into a single undo step.
                UndoRedoManager.Instance.BeginAction();

                var newSlipCircle = new SlipCircle();
                Create(newSlipCircle);
                newSlipCircle.SlipCircleGrid.GridZNumber = 5;
                newSlipCircle.SlipCircleTangentLine.TangentLineNumber = 5;
                newSlipCircle.SlipCircleGrid.GridXNumber = 5;
                newSlipCircle.SlipCircleGrid.GridXLeft = localCoordinate.X - 1.0;
                newSlipCircle.SlipCircleGrid.GridZTop = localCoordinate.Y + 1.0;
                newSlipCircle.SlipCircleGrid.GridXRight = localCoordinate.X + 1.0;
                newSlipCircle.SlipCircleGrid.GridZBottom = localCoordinate.Y - 1.0;
                if (SurfaceLine2 != null && SurfaceLine2.Geometry.Count > 0)
                {
                    double minZAt = 0.0;
                    var globalPoints = new GeometryPointString();
                    // Points with a NaN X are left out, so GetZAtX interpolates only over real
                    // surface points.
                    globalPoints.Points.AddRange(SurfaceLine2.Geometry.Points.Where(p => !double.IsNaN(p.X)));
                    minZAt = globalPoints.GetZAtX(localCoordinate.X);

                    newSlipCircle.SlipCircleTangentLine.TangentLineZTop = minZAt - 1.0;
                    newSlipCircle.SlipCircleTangentLine.TangentLineZBottom = minZAt - 4.0;
                }
                else
                {
                    // Without a surface line, the tangent lines are placed 10 to 12 below the
                    // click instead.
                    newSlipCircle.SlipCircleTangentLine.TangentLineZTop = localCoordinate.Y - 10.0;
                    newSlipCircle.SlipCircleTangentLine.TangentLineZBottom = localCoordinate.Y - 12.0;
                }
                SlipCircle = slipCircle;

                DataEventPublisher.Changed(SlipCircle);

                UndoRedoManager.Instance.EndAction();
            }
            else
            {
                // An existing circle gets the same placement, applied in place as one undo step.
                UndoRedoManager.Instance.BeginAction();
                SlipCircle.SlipCircleGrid.GridZNumber = 5;
                SlipCircle.SlipCircleTangentLine.TangentLineNumber = 5;
                SlipCircle.SlipCircleGrid.GridXNumber = 5;
                SlipCircle.SlipCircleGrid.GridXLeft = localCoordinate.X - 1.0;
                SlipCircle.SlipCircleGrid.GridZTop = localCoordinate.Y + 1.0;
                SlipCircle.SlipCircleGrid.GridXRight = localCoordinate.X + 1.0;
                SlipCircle.SlipCircleGrid.GridZBottom = localCoordinate.Y - 1.0;
                if (SurfaceLine2 != null && SurfaceLine2.Geometry.Count > 0)
                {
                    double minZAt = 0.0;
                    var globalPoints = new GeometryPointString();
                    globalPoints.Points.AddRange(SurfaceLine2.Geometry.Points.Where(p => !double.IsNaN(p.X)));
                    minZAt = globalPoints.GetZAtX(localCoordinate.X);

                    slipCircle.SlipCircleTangentLine.TangentLineZTop = minZAt - 1.0;
                    slipCircle.SlipCircleTangentLine.TangentLineZBottom = minZAt - 4.0;
                }
                else
                {
                    SlipCircle.SlipCircleTangentLine.TangentLineZTop = localCoordinate.Y - 10.0;
                    SlipCircle.SlipCircleTangentLine.TangentLineZBottom = localCoordinate.Y - 12.0;
                }
                SlipCircle = slipCircle;
                DataEventPublisher.Changed(SlipCircle);
                UndoRedoManager.Instance.EndAction();
            }
        }

        /// <summary>
        /// Places the Uplift-Van grids and tangent lines around the clicked point as one undo step.
        /// SetDefaultValuesForUpliftVanSlipPlane computes the positions.
        /// </summary>
        public void CreateUpliftVanSlipPlane(Point3D point)
        {
            if (SlipPlaneUpliftVan == null)
            {
                var newSlipPlaneUpliftVan = new SlipPlaneUpliftVan();
                UndoRedoManager.Instance.BeginAction();
                Create(newSlipPlaneUpliftVan);
                SetDefaultValuesForUpliftVanSlipPlane(point, newSlipPlaneUpliftVan);
                SlipPlaneUpliftVan = slipPlaneUpliftVan;
                DataEventPublisher.Changed(SlipPlaneUpliftVan);
                UndoRedoManager.Instance.EndAction();
            }
            else
            {
                UndoRedoManager.Instance.BeginAction();
                Create(SlipPlaneUpliftVan);
                SetDefaultValuesForUpliftVanSlipPlane(point, SlipPlaneUpliftVan);
                SlipPlaneUpliftVan = slipPlaneUpliftVan;
                DataEventPublisher.Changed(SlipPlaneUpliftVan);
                UndoRedoManager.Instance.EndAction();
            }
        }

        /// <summary>
        /// Gets Gamma dry and Gamma wet of the surface as reference.
        /// </summary>
        /// <param name="surface"></param>
        /// <param name="gammaDry"></param>
        /// <param name="gammaWet"></param>
        public void GetGammaFromSurface(GeometrySurface surface, ref double gammaDry, ref double gammaWet)
        {
            // The surface must belong to a layer of the profile that has a soil. The dry value is
            // that soil's weight above the phreatic level, and the wet value its weight below it.
            SoilLayer2D soilSurface = soilProfile.Surfaces.Find(x => x.GeometrySurface == surface);
            gammaDry = soilSurface.Soil.AbovePhreaticLevel;
            gammaWet = soilSurface.Soil.BelowPhreaticLevel;
        }

        /// <summary>
        /// Creates user input fixed points.
        /// Only available when 'main' grid is visible.
        /// </summary>
        /// <param name="vertex3D"></param>
        public void CreateSlipCircleFixedPoint(Point3D vertex3D)
        {
            Point2D localCoordinate = GeometryData.GetLocalCoordinate(vertex3D);

            // Without a slip circle the click is ignored. Otherwise the fixed point moves to the
            // click and is switched on, as one undo step.
            if (SlipCircle != null)
            {
                UndoRedoManager.Instance.BeginAction();

                SlipCircle.SlipCircleFixedPoint.XFixed = localCoordinate.X;
                SlipCircle.SlipCircleFixedPoint.ZFixed = localCoordinate.Y;
                SlipCircle.SlipCircleFixedPoint.UseFixedPoint = true;
                DataEventPublisher.Changed(SlipCircle);
                UndoRedoManager.Instance.EndAction();
            }
        }

        /// <summary>
        /// Creates user input reliability analysis area.
        /// Only available when 'main' grid is visible.
        /// </summary>
        /// <param name="vertex3D"></param>
        public void CreateHorizontalBalance(Point3D vertex3D)
        {
            Point2D localCoordinate = GeometryData.GetLocalCoordinate(vertex3D);

            // Both branches give a 2 by 2 area centred on the click with NZInterval 3. For
            // example, a click at (5, 1) spans X 4 to 6 and Z 0 to 2.
            if (HorizontalBalance == null)
            {
                UndoRedoManager.Instance.BeginAction();

                var newHorizontalBalance = new HorizontalBalance();
                Create(newHorizontalBalance);
                newHorizontalBalance.NZInterval = 3;
                newHorizontalBalance.XLeft = localCoordinate.X - 1.0;
                newHorizontalBalance.XRight = localCoordinate.X + 1.0;
                newHorizontalBalance.ZTop = localCoordinate.Y + 1.0;
                newHorizontalBalance.ZBottom = localCoordinate.Y - 1.0;
                HorizontalBalance = newHorizontalBalance;

                UndoRedoManager.Instance.EndAction();
            }
            else
            {
                UndoRedoManager.Instance.BeginAction();
                horizontalBalance.NZInterval = 3;
                horizontalBalance.XLeft = localCoordinate.X - 1.0;
                horizontalBalance.XRight = localCoordinate.X + 1.0;
                horizontalBalance.ZTop = localCoordinate.Y + 1.0;
                horizontalBalance.ZBottom = localCoordinate.Y - 1.0;
                HorizontalBalance = horizontalBalance;

                UndoRedoManager.Instance.EndAction();
            }
            // Published after the undo step closes, for a new area and for a moved area alike.
            DataEventPublisher.Changed(HorizontalBalance);
        }

        public void CreateSlipPlaneUpliftVan()
        {
            // Only acts while there is no Uplift-Van set-up. Create then names its grids and
            // tangent line.
            if (slipPlaneUpliftVan == null)
            {
                slipPlaneUpliftVan = new SlipPlaneUpliftVan();
                // Set default
                Create(slipPlaneUpliftVan);
            }
        }

        /// <summary>
        /// Determines of SlipCircle is set to default values
        /// </summary>
        /// <returns></returns>
        public bool IsSlipCircleDefaultValues()
        {
            bool areDefaultvalues = false;
            // Covers the grid and tangent-line values that HandleDelete writes for a deleted
            // calculation grid. OnAfterChangePublisher uses this check to republish a circle that
            // is back at these values.
            if (SlipCircle != null &&
                slipCircle.SlipCircleGrid.GridXLeft == 0.0 &&
                slipCircle.SlipCircleGrid.GridXRight == 0.0 &&
                slipCircle.SlipCircleGrid.GridXNumber == 1 &&
                slipCircle.SlipCircleGrid.GridZBottom == 0.0 &&
                slipCircle.SlipCircleGrid.GridZTop == 0.0 &&
                slipCircle.SlipCircleGrid.GridZNumber == 1 &&
                slipCircle.SlipCircleTangentLine.TangentLineNumber == 0 &&
                slipCircle.SlipCircleTangentLine.TangentLineZBottom == 0.0 &&
                slipCircle.SlipCircleTangentLine.TangentLineZTop == 0.0)
            {
                areDefaultvalues = true;
            }

            return areDefaultvalues;
        }

        /// <summary>
        /// Determines of SlipPlaneUpliftVan is set to default values
        /// </summary>
        /// <returns></returns>
        public bool IsUpliftVanSlipPlaneDefaultValues()
        {
            bool areDefaultValues = false;
            // A TangentLineNumber of up to 1 counts as unset, because
            // SetDefaultValuesForSlipPlaneUpliftVan writes 1 rather than 0.
            if (SlipPlaneUpliftVan != null &&
                slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXRight == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXNumber == 1 &&
                slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZNumber == 1 &&
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridXNumber == 1 &&
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneRightGrid.GridZNumber == 1 &&
                slipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZTop == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZBottom == 0.0 &&
                slipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineNumber <= 1)
            {
                areDefaultValues = true;
            }
            return areDefaultValues;
        }

        /// <summary>
        /// Determines if Reliability area is set to default values
        /// </summary>
        /// <returns></returns>
        public bool IsCalculationAreaDefaultValues()
        {
            bool areDefaultValues = false;
            // These are the values that HandleDelete writes when the calculation area is deleted.
            if (horizontalBalance != null &&
                horizontalBalance.XLeft == 0.0 &&
                horizontalBalance.XRight == 0.0 &&
                horizontalBalance.ZBottom == 0.0 &&
                horizontalBalance.ZTop == 0.0 &&
                horizontalBalance.NZInterval == 1)
            {
                areDefaultValues = true;
            }
            return areDefaultValues;
        }

        /// <summary>
        /// Creates user input slipplanes.
        /// </summary>
        /// <param name="pointList"></param>
        /// <param name="aValidate"></param>
        /// <returns></returns>
        public SlipPlane CreateSlipPlane(List<GeometryPoint> pointList, bool aValidate)
        {
            // Create adds the plane to slipPlaneList, which runs AddSlipPlane, and names it. The
            // points are then inserted in order at indices 0, 1, 2 and so on.
            var newSlidingCurve = new SlipPlane();
            Create(newSlidingCurve);

            int i = 0;
            foreach (GeometryPoint pnt in pointList)
            {
                newSlidingCurve.AddOrRemoveListObject(pnt, true, i);
                i++;
            }
            return newSlidingCurve;
        }

        /// <summary>
        /// Get soil filename by SoilSurface
        /// </summary>
        /// <param name="surfaceObject"></param>
        public string SurfaceToSoilName(SoilLayer2D surfaceObject)
        {
            // Requires a layer that has a soil assigned.
            return surfaceObject.Soil.Description;
        }


        /// <summary>
        /// Determines whether [is soil material layer found on click] [the specified x coord].
        /// </summary>
        /// <param name="xCoord">The x coord.</param>
        /// <param name="yCoord">The y coord.</param>
        /// <param name="soilSurf">The soil surf.</param>
        /// <returns></returns>
        public bool IsSoilMaterialLayerFoundOnClick(double xCoord, double yCoord, ref SoilLayer2D soilSurf)
        {
            if (soilProfile.Surfaces.Count == 0)
            {
                return false;
            }

            // A click selects a layer only when exactly one layer contains the point outside that
            // layer's holes. amountFound counts layers whose outer loop holds the point and
            // subtracts those whose inner loop also holds it. foundObject keeps the first layer
            // that really contains the point.
            int amountFound = 0;
            SoilLayer2D foundObject = null;
            bool currentfound = false;
            bool foundIsInsideOtherSurface = false;
            bool isInnerSoil = false;
            foreach (SoilLayer2D soilsurf in soilProfile.Surfaces)
            {
                currentfound = false;
                isInnerSoil = false;
                PointInPolygon pointInSoilSurface =
                    Routines2D.CheckIfPointIsInPolygon(soilsurf.GeometrySurface.OuterLoop.GetLocalPoint2DList(), xCoord,
                                                       yCoord);
                // Points on an edge count as inside. A click on the shared border of two
                // neighbouring layers therefore counts twice and selects nothing.
                if (pointInSoilSurface == PointInPolygon.InsidePolygon ||
                    pointInSoilSurface == PointInPolygon.OnPolygonEdge)
                {
                    if (!foundIsInsideOtherSurface)
                    {
                        foundObject = soilsurf;
                    }
                    currentfound = true;
                    amountFound++;
                }
                if (currentfound) // Check if the point is hit by an inner loop, and does not count.
                {
                    for (int i = 0; i < soilsurf.GeometrySurface.InnerLoops.Count; i++)
                    {
                        PointInPolygon pointInInnerLoop =
                            Routines2D.CheckIfPointIsInPolygon(soilsurf.GeometrySurface.InnerLoops[i].GetLocalPoint2DList
                                                                   (), xCoord, yCoord);
                        if (pointInInnerLoop == PointInPolygon.InsidePolygon ||
                            pointInInnerLoop == PointInPolygon.OnPolygonEdge)
                        {
                            if (!foundIsInsideOtherSurface)
                            {
                                foundObject = null;
                            }
                            amountFound--;
                            isInnerSoil = true;
                            break;
                        }
                    }
                }
                // Once one layer has really been hit, later layers no longer replace foundObject.
                if (currentfound && !isInnerSoil)
                {
                    foundIsInsideOtherSurface = true;
                }
            }
            // Example: a click in a hole of layer A that lies within layer B adds 1 and removes 1
            // for A, then adds 1 for B, so B is returned.
            if (amountFound == 1)
            {
                soilSurf = foundObject;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles when GeometryPoints or soilSoils are deleted.
        /// </summary>
        /// <param name="aObjectList"></param>
        public void HandleObjectDelete(List<object> aObjectList)
        {
            var objectList = new List<IGeometryObject>();
            foreach (object aObject in aObjectList)
            {
                // Every object must implement IGeometryObject, otherwise the cast throws
                // InvalidCastException.
                objectList.Add((IGeometryObject)aObject);
            }
            // Goes straight to Remove, without the cascades that HandleDelete applies.
            Remove(objectList, false);
        }

        /// <summary>
        /// Get the Z coordinate of the reference level at given X Coord
        /// </summary>
        /// <param name="aXCoord">Double: X-Coordinate</param>
        /// <returns>Double: Z-Coordinate</returns>
        public double DetermineZReferenceLevelCu(double aXCoord)
        {
            if (ReferenceLevelLine == null)
            {
                throw new Exception(" ReferenceLevelLine in DetermineZReferenceLevelCu");
            }

            // Each segment is intersected with a vertical line at the given X running from Z -9999
            // to 9999, and the first segment hit gives the Z. Example: segment (0, 2) to (10, 4)
            // at X = 5 returns 3. An X beyond every segment returns -1.
            for (int i = 0; i < ReferenceLevelLine.Points.Count - 1; i++)
            {
                var firstPoint = new[] { ReferenceLevelLine.Points[i].X, ReferenceLevelLine.Points[i].Z };
                var secondPoint = new[] { ReferenceLevelLine.Points[i + 1].X, ReferenceLevelLine.Points[i + 1].Z };
                double[] startIntersection = { aXCoord, -9999 };
                double[] endIntersection = { aXCoord, 9999 };
                double[] solutionPoint = new double[2];
                if (GeometryData.CheckIfIntersect(firstPoint, secondPoint, startIntersection, endIntersection, ref solutionPoint))
                {
                    return solutionPoint[1];
                }
            }
            return -1;
        }

        /// <summary>
        /// Updates all top points.
        /// </summary>
        /// <param name="aSender">The sender</param>
        public void UpdateTopPoints(object aSender)
        {
            // Only these exact types trigger the update; GetType is compared, so subclasses do
            // not. The tree, each line load, each nail and each uniform load is then published as
            // a TopPoint change with true.
            if ((aSender.GetType() == typeof(GeometryPoint)) || (aSender.GetType() == typeof(UniformLoad)) ||
                (aSender.GetType() == typeof(GeometryCurve)) ||
                (aSender.GetType() == typeof(GeometrySurface)) || (aSender.GetType().Equals(typeof(SoilLayer2D))) ||
                aSender.GetType().Equals(typeof(LineLoad)) || (aSender.GetType() == typeof(TreeOnSlope)))
            {
                if (TreeOnSlope != null)
                {
                    DataEventPublisher.Changed(typeof(TopPoint), new object[] { TreeOnSlope, true });
                }

                if (LineLoads.Count > 0)
                {
                    foreach (LineLoad lLine in LineLoads)
                    {
                        DataEventPublisher.Changed(typeof(TopPoint), new object[] { lLine, true });
                    }
                }
                if (Nails.Count > 0)
                {
                    foreach (Nail lNail in Nails)
                    {
                        DataEventPublisher.Changed(typeof(TopPoint), new object[] { lNail, true });
                    }
                }

                if (UniformLoads.Count > 0)
                {
                    foreach (UniformLoad uLoad in UniformLoads)
                    {
                        DataEventPublisher.Changed(typeof(TopPoint), new object[] { uLoad, true });
                    }
                }
            }
        }

        /// <summary>
        /// Creates new line load
        /// </summary>
        /// <param name="vertex3D"></param>
        /// <param name="aIsMainInput"></param>
        public void CreateLineLoad(Point3D vertex3D, bool aIsMainInput)
        {
            // Main input takes X and Y from the click and Z from the nearest top point of the
            // geometry, or 0 when there is none. Other input uses the given point unchanged.
            if (aIsMainInput)
            {
                UndoRedoManager.Instance.BeginAction();
                var lLoad = new LineLoad();
                Create(lLoad);
                Point3D topPoint = GeometryData.TopPoint.GetNearest3DTopPoint(vertex3D);

                if (topPoint != null)
                {
                    lLoad.Z = topPoint.Z;
                }
                else
                {
                    lLoad.Z = 0.0;
                }

                lLoad.X = vertex3D.X;
                lLoad.Y = vertex3D.Y;
                // Published as a TopPoint change with true, the same message UpdateTopPoints sends
                // for existing loads.
                DataEventPublisher.Changed(typeof(TopPoint), new object[] { lLoad, true });

                UndoRedoManager.Instance.EndAction();
            }
            else
            {
                UndoRedoManager.Instance.BeginAction();
                var lLoad = new LineLoad();
                Create(lLoad);
                lLoad.X = vertex3D.X;
                lLoad.Y = vertex3D.Y;
                lLoad.Z = vertex3D.Z;
                DataEventPublisher.Changed(typeof(TopPoint), new object[] { lLoad, true });

                UndoRedoManager.Instance.EndAction();
            }
        }

        /// <summary>
        /// Creates new nail
        /// </summary>
        /// <param name="vertex3D"></param>
        /// <param name="aIsMainInput"></param>
        public void CreateNail(Point3D vertex3D, bool aIsMainInput)
        {
            // Same placement rules as CreateLineLoad: main input takes its height from the nearest
            // top point, other input takes the given point unchanged.
            if (aIsMainInput)
            {
                UndoRedoManager.Instance.BeginAction();
                var gNail = new Nail();
                Create(gNail);

                Point3D topPoint = GeometryData.TopPoint.GetNearest3DTopPoint(vertex3D);

                if (topPoint != null)
                {
                    gNail.Z = topPoint.Z;
                }
                else
                {
                    gNail.Z = 0.0;
                }

                gNail.X = vertex3D.X;
                gNail.Y = vertex3D.Y;
                DataEventPublisher.Changed(typeof(TopPoint), new object[] { gNail, true });

                UndoRedoManager.Instance.EndAction();
            }
            else
            {
                UndoRedoManager.Instance.BeginAction();
                var gNail = new Nail();
                Create(gNail);
                gNail.X = vertex3D.X;
                gNail.Y = vertex3D.Y;
                gNail.Z = vertex3D.Z;
                DataEventPublisher.Changed(typeof(TopPoint), new object[] { gNail, true });

                UndoRedoManager.Instance.EndAction();
            }
        }

        /// <summary>
        /// Creates new referencelevelline
        /// </summary>
        /// <param name="points"></param>
        public void CreateReferenceLevelLine(List<Point3D> points)
        {
            // Only one reference level line can exist, so further calls do nothing until
            // RemoveReferenceLevelLine clears the field. The line is built to span the geometry's
            // Left and Right.
            if ((ReferenceLevelLine == null) && (points != null) && (points.Count > 0))
            {
                UndoRedoManager.Instance.BeginAction();
                var refLevelLine = new ReferenceLevelLine(points, Geometry.Left, Geometry.Right);
                Create(refLevelLine);

                referenceLevelLine = refLevelLine;

                DataEventPublisher.Changed(typeof(TopPoint), new object[] { referenceLevelLine, true });

                UndoRedoManager.Instance.EndAction();
            }
        }

        /// <summary>
        /// Creates new treeonslope
        /// </summary>
        /// <param name="vertex3D"></param>
        public void CreateTreeOnSlope(Point3D vertex3D)
        {
            // A new tree, or the existing tree moved to the click, gets wind force 10. Removal
            // only sets the wind force to 0, so placing the tree again brings a removed tree back.
            if (TreeOnSlope == null)
            {
                if (vertex3D != null)
                {
                    UndoRedoManager.Instance.BeginAction();
                    var treeOnSlopeInput = new TreeOnSlope();
                    Create(treeOnSlopeInput);
                    treeOnSlopeInput.X = vertex3D.X;
                    treeOnSlopeInput.Y = vertex3D.Y;
                    treeOnSlopeInput.Z = vertex3D.Z;
                    treeOnSlopeInput.WindForce = 10.0;
                    TreeOnSlope = treeOnSlopeInput;
                    DataEventPublisher.Changed(typeof(TopPoint), new object[] { TreeOnSlope, true });

                    UndoRedoManager.Instance.EndAction();
                }
            }
            else
            {
                UndoRedoManager.Instance.BeginAction();
                TreeOnSlope.X = vertex3D.X;
                TreeOnSlope.Y = vertex3D.Y;
                TreeOnSlope.Z = vertex3D.Z;
                TreeOnSlope.WindForce = 10.0;
                DataEventPublisher.Changed(typeof(TopPoint), new object[] { TreeOnSlope, true });

                UndoRedoManager.Instance.EndAction();
            }
        }

        public void DecrementIndex(Type aType)
        {
            // Only the line-load and nail name counters are stepped back; other types are ignored.
            if (aType == typeof(LineLoad))
            {
                lineLoadDescriptionCounter--;
            }
            if (aType == typeof(Nail))
            {
                nailDescriptionCounter--;
            }
        }

        /// <summary>
        /// Creates new uniform load object
        /// </summary>
        /// <param name="vertexPointList"></param>
        public void CreateUniformLoad(List<Point3D> vertexPointList)
        {
            // Fewer than two points do nothing. Only the X of the first two points is used: points
            // at X 4 and 9 give a load from 4 to 9 with magnitude 10. Any further points are
            // ignored.
            if (vertexPointList.Count >= 2)
            {
                UndoRedoManager.Instance.BeginAction();
                var lUniformLoad = new UniformLoad
                                       {
                                           XStart = vertexPointList[0].X,
                                           XEnd = vertexPointList[1].X,
                                           Magnitude = 10.0
                                       };
                Create(lUniformLoad);
                DataEventPublisher.Changed(typeof(TopPoint), new object[] { lUniformLoad, true });

                UndoRedoManager.Instance.EndAction();
            }
        }

        #region Validate
        /// <summary>
        /// Each check below forwards to the validator created in the constructor and returns its
        /// results unchanged.
        /// </summary>
        [Validate]
        public IValidationResult[] ValidateProbabilisticDefaults()
        {
            return validator.ValidateProbabilisticDefaults();
        }
        /// <summary>
        /// Validates the HorizontalBalance property of the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateHorizontalBalance()
        {
            return validator.ValidateHorizontalBalance();
        }
        /// <summary>
        /// Validates the ReferenceLevelLine property of the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateReferenceLevelLine()
        {
            return validator.ValidateReferenceLevelLine();
        }
        /// <summary>
        /// Validates the Earthquake property on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateEarthquake()
        {
            return validator.ValidateEarthquake();
        }
        /// <summary>
        /// Validates the TreeOnSlope parameter on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateTreeOnSlope()
        {
            return validator.ValidateTreeOnSlope();
        }
        /// <summary>
        /// Validates the SlipPlaneUpliftVan property on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateSlipPlaneUpliftVan()
        {
            return validator.ValidateSlipPlaneUpliftVan();
        }
        /// <summary>
        /// Validates the SlipCircle on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateSlipCircle()
        {
            return validator.ValidateSlipCircle();
        }
        /// <summary>
        /// Validates whether bishop slip circle intersects the surfaceline.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateIntersectionCircleAndSurfaceLine()
        {
            return validator.ValidateIntersectionCircleAndSurfaceLine();
        }
        /// <summary>
        /// Validates all slidingcurves placed and available within the surfaceline..
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateAllSlidingCurvesWithinSurfaceLine()
        {
            return validator.ValidateAllSlidingCurvesWithinSurfaceLine();
        }
        /// <summary>
        /// ValidateTangentLine on Model.
        /// </summary>
        /// <returns></returns>
        public IValidationResult[] ValidateTangentLine()
        {
            return validator.ValidateTangentLine();
        }
        /// <summary>
        /// Validates the ForbiddenLines on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateForbiddenLines()
        {
            return validator.ValidateForbiddenLines();
        }
        /// <summary>
        /// Validates the Geotextiles on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateGeotextile()
        {
            return validator.ValidateGeotextile();
        }
        /// <summary>
        /// Validates the UniformLoads input on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateUniformLoads()
        {
            return validator.ValidateUniformLoads();
        }
        /// <summary>
        /// Validates the Nails on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateNail()
        {
            return validator.ValidateNails();
        }
        /// <summary>
        /// Validates the LineLoads on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateLineLoad()
        {
            return validator.ValidateLineLoad();
        }
        /// <summary>
        /// Validates the SlipPlanes on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateSlipPlane()
        {
            return validator.ValidateSlipPlane();
        }
        /// <summary>
        /// Validates the Spencer on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateSpencer()
        {
            return validator.ValidateSpencer();
        }
        /// <summary>
        /// Validates the SafetyZoneAreas of the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateZoneAreas()
        {
            return validator.ValidateZoneAreas();
        }
        /// <summary>
        /// Validates the SoilSurfaces on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateSoilSurfaces()
        {
            return validator.ValidateSoilSurfaces();
        }
        /// <summary>
        /// Validates the Soil properties on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateProperties()
        {
            return validator.ValidateProperties();
        }
        /// <summary>
        /// Validates the PreConsolidationStress on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidatePreconsolidationStresses()
        {
            return validator.ValidatePreconsolidationStresses();
        }

        /// <summary>
        /// Validates the Traffic Oad on the model.
        /// </summary>
        /// <returns></returns>
        [Validate]
        public IValidationResult[] ValidateTrafficLoad()
        {
            return validator.ValidatePresenceOfTrafficLoad();
        }

        /// <summary>
        /// Gets all Fatal and Warning errors from ModelValidate class.
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public IEnumerable<IValidationResult> GetErrorList(object target)
        {
            return validator.GetErrorList(target);
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Generates the characteristic points.
        /// </summary>
        /// <param name="surfaceLine">The surface line.</param>
        /// <param name="allowedHeightDifference">The allowed height difference.</param>
        public static void GenerateCharacteristicPoints(SurfaceLine2 surfaceLine, double allowedHeightDifference)
        {
            // globalSurface is a working copy of the points. Each point that receives a
            // characteristic type is removed from it, so later searches only see unused points.
            // The types are attached to clones of the points.
            var globalSurface = new List<GeometryPoint>(surfaceLine.Geometry.Points);
            // With exactly two points, the first becomes the outer surface level and the last the
            // inner one, each only when not annotated yet.
            if (surfaceLine.Geometry.Count == 2)
            {
                if (!surfaceLine.HasAnnotation(CharacteristicPointType.SurfaceLevelOutside))
                {
                    surfaceLine.AddCharacteristicPoint(globalSurface[0].Clone() as GeometryPoint, CharacteristicPointType.SurfaceLevelOutside);
                    globalSurface.Remove(globalSurface[0]);    
                }
                if (!surfaceLine.HasAnnotation(CharacteristicPointType.SurfaceLevelInside))
                {
                    surfaceLine.AddCharacteristicPoint(globalSurface[globalSurface.Count - 1].Clone() as GeometryPoint, CharacteristicPointType.SurfaceLevelInside);
                }
            }
            else if (surfaceLine.Geometry.Count > 2)
            {
                // The heights of the two ends and the crest height drive the searches below.
                double firstHeight = surfaceLine.Geometry.Points[0].Z;
                double lastHeight = surfaceLine.Geometry.Points[surfaceLine.Geometry.Count - 1].Z;
                double maxHeight = surfaceLine.Geometry.GetMaxZ();

                if (!surfaceLine.IsDefined(CharacteristicPointType.SurfaceLevelOutside))
                {
                    surfaceLine.AddCharacteristicPoint(globalSurface[0].Clone() as GeometryPoint, CharacteristicPointType.SurfaceLevelOutside);
                    globalSurface.Remove(globalSurface[0]);
                }

                // When only one point is left after taking the outer surface level, it becomes the
                // inner surface level.
                if (globalSurface.Count == 1 && !surfaceLine.IsDefined(CharacteristicPointType.SurfaceLevelInside))
                {
                    surfaceLine.AddCharacteristicPoint(globalSurface[globalSurface.Count - 1].Clone() as GeometryPoint, CharacteristicPointType.SurfaceLevelInside);
                }

                // River-side toe: scanning from the second point, find the first point whose
                // height differs from the first point's by more than allowedHeightDifference. The
                // point before it becomes the toe, unless it already carries a characteristic
                // type.
                if (!surfaceLine.IsDefined(CharacteristicPointType.DikeToeAtRiver))
                {
                    for (int i = 1; i < globalSurface.Count; i++)
                    {
                        if (Math.Abs(globalSurface[i].Z - firstHeight) > allowedHeightDifference)
                        {
                            if (!surfaceLine.CharacteristicPoints.Select(cp => cp.GeometryPoint).Contains(globalSurface[i - 1]))
                            {
                                surfaceLine.AddCharacteristicPoint(globalSurface[i - 1].Clone() as GeometryPoint, CharacteristicPointType.DikeToeAtRiver);
                                globalSurface.Remove(globalSurface[i - 1]);
                                break;
                            }
                        }
                    }
                }
                // River-side crest: the first remaining point within 3 of the maximum height.
                if (!surfaceLine.IsDefined(CharacteristicPointType.DikeTopAtRiver))
                {
                    for (int i = 0; i < globalSurface.Count; i++)
                    {
                        if (Math.Abs(globalSurface[i].Z - maxHeight) < 3)
                        {
                            surfaceLine.AddCharacteristicPoint(globalSurface[i].Clone() as GeometryPoint, CharacteristicPointType.DikeTopAtRiver);
                            globalSurface.Remove(globalSurface[i]);
                            break;
                        }
                    }
                }
                // Polder side: among the remaining points, from the second on, the first that lies
                // lower than the river-side crest becomes the polder toe, and the point before it
                // the polder crest. Both leave the working list.
                if (surfaceLine.IsDefined(CharacteristicPointType.DikeTopAtRiver))
                {
                    GeometryPoint riverpoint = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
                    globalSurface.IndexOf(riverpoint);
                    for (int i = 1; i < globalSurface.Count; i++)
                    {
                        if (globalSurface[i].Z < riverpoint.Z)
                        {
                            surfaceLine.AddCharacteristicPoint(globalSurface[i - 1].Clone() as GeometryPoint, CharacteristicPointType.DikeTopAtPolder);
                            surfaceLine.AddCharacteristicPoint(globalSurface[i].Clone() as GeometryPoint, CharacteristicPointType.DikeToeAtPolder);
                            globalSurface.RemoveRange(i - 1, 2);
                            break;
                        }
                    }
                }

                // When the polder toe is still missing, the search runs backwards from the
                // second-to-last point to the first whose height differs from the last point's by
                // more than allowedHeightDifference. The point after it becomes the toe.
                if (!surfaceLine.IsDefined(CharacteristicPointType.DikeToeAtPolder))
                {
                    for (int i = globalSurface.Count - 2; i >= 0; i--)
                    {
                        if (Math.Abs(globalSurface[i].Z - lastHeight) > allowedHeightDifference)
                        {
                            surfaceLine.AddCharacteristicPoint(globalSurface[i + 1].Clone() as GeometryPoint, CharacteristicPointType.DikeToeAtPolder);
                            globalSurface.Remove(globalSurface[i + 1]);
                            break;
                        }
                    }
                }
                // Example with allowedHeightDifference 0.5 and points (0,0), (10,0), (20,5),
                // (25,5), (35,0), (45,0): (0,0) is the outer level, (10,0) the river toe, (20,5)
                // the river crest, (25,5) and (35,0) the polder crest and toe, and (45,0) the
                // inner level.
                if (!surfaceLine.IsDefined(CharacteristicPointType.SurfaceLevelInside) && globalSurface.Count > 0)
                {
                    surfaceLine.AddCharacteristicPoint(globalSurface[globalSurface.Count - 1].Clone() as GeometryPoint, CharacteristicPointType.SurfaceLevelInside);
                }
            }
            // Any type still missing then gets a placeholder point.
            AddMissingCharacteristicPoints(surfaceLine);
        }

        /// <summary>
        /// Adds the missing characteristic points
        /// </summary>
        /// <param name="line"></param>
        public static void AddMissingCharacteristicPoints(SurfaceLine2 line)
        {
            // Every characteristic type that is visible for its mechanism and not yet annotated
            // gets a placeholder point with NaN X and Z. The line thus carries an entry for each
            // visible type; NoPoint is skipped.
            foreach (CharacteristicPointType pointType in Enum.GetValues(typeof (CharacteristicPointType)))
            {
                if (pointType != CharacteristicPointType.NoPoint
                    && MechanismSupport.IsMechanismVisible(pointType)
                    &&
                    !line.HasAnnotation(pointType))
                {
                    var point = new GeometryPoint(double.NaN, 0.0, double.NaN);
                    line.AddCharacteristicPoint(point, pointType);
                }
            }
        }
        #endregion

        #region IDisposable Members
        public virtual void Dispose()
        {
            // Unsubscribing from the static publisher stops a disposed model from reacting to
            // events and lets it be collected.
            DataEventPublisher.OnChanged -= OnPublisherChanged;
            DataEventPublisher.OnDataListModified -= DataEventPublisher_OnDataListModified;
            DataEventPublisher.OnAfterChange -= OnAfterChangePublisher;

            // Detaching the delete hook stops the soil list from calling back into DeleteSoil.
            SoilModel.Soils.DeleteRequestMethod = null; // disconnect Soils from SoilModel
            slipCircle.StabilityModel = null;
            slipPlaneUpliftVan.StabilityModel = this;
            zoneAreas.StabilityModel = null;

            if (soilProfile != null)
            {
                soilProfile.Dispose(GeometryType.DefaultGeometry);
            }

            // Only the surface line this model created is disposed; a line set from outside stays
            // with its owner.
            if (createdSurfaceLineToDispose != null)
            {
                createdSurfaceLineToDispose.Dispose();
                createdSurfaceLineToDispose = null;
            }

            slipPlaneUpliftVan.Dispose();
            slipCircle.Dispose();
            zoneAreas.Dispose();
            surfaceLineAttacher.Dispose();
            location.Dispose();
            if(geotechnicsData != null) geotechnicsData.Dispose();
            if(soilModel != null) soilModel.Dispose();
        }
        #endregion

        /// <summary>
        /// Handles the reference level line so it is always in bounds with the geometry.
        /// </summary>
        public void UpdateGeometryBounds()
        {
            // Pins the first and last points of the reference level line to the geometry's left
            // and right edges, so the line stays as wide as the geometry. Inner points are not
            // moved.
            if (ReferenceLevelLine != null)
            {
                ReferenceLevelLine.Points[0].X = GeometryData.Left;
                ReferenceLevelLine.Points[ReferenceLevelLine.Points.Count - 1].X = GeometryData.Right;
            }
        }
        
        /// <summary>
        /// Hook that slipPlaneList runs for each added plane: the plane gets this model as owner
        /// and joins the surface-line attacher's point providers.
        /// </summary>
        private void AddSlipPlane(SlipPlane slipPlane)
        {
            slipPlane.StabilityModel = this;
            surfaceLineAttacher.PointsProviders.Add(slipPlane);
        }

        private int GetPointInsertIndex(IList<GeometryPoint> pointList, GeometryPoint point)
        {
            // Finds the segment the point lies on within 0.001, snaps the point onto it, and
            // returns the index after the segment's start. For points at X 0, 5 and 10 on a flat
            // line, a point at X 7 returns 2. A point on no segment returns Count - 1, which means
            // just before the last point.
            for (int index = 0; index + 1 < pointList.Count; index++)
            {
                var startPoint = new Point2D(pointList[index].X, pointList[index].Z);
                var endPoint = new Point2D(pointList[index + 1].X, pointList[index + 1].Z);
                var referencePoint = new Point2D(point.X, point.Z);

                if (Routines2D.DoesPointExistInLine(startPoint, endPoint, referencePoint, 0.001))
                {
                    double x;
                    double z;
                    Routines2D.GetPointOnLineClosestTo(referencePoint.X, referencePoint.Y,
                                                       startPoint.X, startPoint.Y, endPoint.X, endPoint.Y,
                                                       out x, out z);
                    point.X = x;
                    point.Z = z;
                    return index + 1;
                }
            }
            return pointList.Count - 1;
        }

        /// <summary>
        /// Sets the slipplane for uplift van in default values
        /// </summary>
        private void SetDefaultValuesForSlipPlaneUpliftVan()
        {
            // Writes the values that IsUpliftVanSlipPlaneDefaultValues recognises as unset, and
            // also switches AutomaticAtBoundaries off.
            SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft = 0.0;
            SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXRight = 0.0;
            SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXNumber = 1;
            SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop = 0.0;
            SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom = 0.0;
            SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZNumber = 1;
            SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft = 0.0;
            SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight = 0.0;
            SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXNumber = 1;
            SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop = 0.0;
            SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom = 0.0;
            SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZNumber = 1;
            SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZTop = 0.0;
            SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZBottom = 0.0;
            SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineNumber = 1;
            SlipPlaneUpliftVan.SlipPlaneTangentLine.AutomaticAtBoundaries = false;
        }

        /// <summary>
        /// Set Default Values for UpliftVanSlipPlane
        /// </summary>
        /// <param name="lVertex3D"></param>
        /// <param name="aSlipPlaneUpliftVan"></param>
        private void SetDefaultValuesForUpliftVanSlipPlane(Point3D lVertex3D, SlipPlaneUpliftVan aSlipPlaneUpliftVan)
        {
            // Left grid: 5 to each side of the click and 5 above and below it, with 5 by 10
            // points. Right grid: from 10 to 13 right of the click, reaching 5 below it, with 3 by
            // 5 points. Example: a click at (20, 4) gives a left grid of X 15 to 25 and Z -1 to 9,
            // and a right grid of X 30 to 33 and Z -1 to 4.
            Point2D localCoordinate = GeometryData.GetLocalCoordinate(lVertex3D);

            aSlipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft = localCoordinate.X + 10.0;
            aSlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight = localCoordinate.X + 13.0;
            aSlipPlaneUpliftVan.SlipPlaneRightGrid.GridXNumber = 3;
            aSlipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop = localCoordinate.Y;
            aSlipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom = localCoordinate.Y - 5.0;
            aSlipPlaneUpliftVan.SlipPlaneRightGrid.GridZNumber = 5;
            aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft = localCoordinate.X - 5.0;
            aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXRight = localCoordinate.X + 5.0;
            aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXNumber = 5;
            aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop = localCoordinate.Y + 5.0;
            aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom = localCoordinate.Y - 5.0;
            aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZNumber = 10;

            double minimalZ;
            // With a surface line there are three tangent lines from 1 to 4 below the surface at
            // the click's X, as for the slip circle.
            if (SurfaceLine2 != null && SurfaceLine2.Geometry.Count > 0)
            {
                var globalPoints = new GeometryPointString();
                globalPoints.Points.AddRange(SurfaceLine2.Geometry.Points.Where(p => !double.IsNaN(p.X)));

                minimalZ = globalPoints.GetZAtX(localCoordinate.X);
                aSlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZTop = minimalZ - 1.0;
                aSlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZBottom = minimalZ - 4.0;
                aSlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineNumber = 3;
            }
            else
            {
                // Without a surface line there is one tangent line, lying the left grid's height
                // below its bottom. With the example click, -1 + (-1 - 9) = -11 is used for both
                // top and bottom.
                minimalZ = aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop;
                aSlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZTop =
                    aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom + ((aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom -
                                                                    minimalZ));
                aSlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZBottom =
                    aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom + ((aSlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom -
                                                                    minimalZ));
                aSlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineNumber = 1;
            }

            DataEventPublisher.Changed(aSlipPlaneUpliftVan.SlipPlaneLeftGrid); //To set points on screen in mapview  
            DataEventPublisher.Changed(aSlipPlaneUpliftVan.SlipPlaneRightGrid); //To set points on screen in mapview  
        }

        #region ISoilPropertyManager Members

        /// <summary>
        /// Fixed value: this model always reports the inward macrostability mechanism.
        /// </summary>
        public Mechanism Mechanism { get { return Mechanism.MacrostabilityInwards; } }

        /// <summary>
        /// String-keyed lookup of nail settings; any other name gives null.
        /// </summary>
        public object GetValue(string property)
        {
            switch (property) 
            {
                case "UseNails":
                    return HasNails;
                case "UseNailShearStress":
                    return UseNailShearStress;
                case "UseLateralShearStress":
                    return UseLateralShearStress;
            }
            return null;
        }

        /// <summary>
        /// Supplies the choice lists for stress tables, bond-stress tables and soils from the soil
        /// model; any other name gives null.
        /// </summary>
        public System.Collections.ICollection GetDomain(string property)
        {
            switch (property)
            {
                case "StressTable":
                    return SoilModel.StressCurves;
                case "BondStressTable":
                    return SoilModel.BondStressCurves;
                case "Soil":
                    return SoilModel.ResourceSoils;
            }
            return null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the SurfaceLine2 of the model.
        /// </summary>
        [Validate]
        public SurfaceLine2 SurfaceLine2
        {
            get
            {
                // While the surface line is empty but the geometry has points, the getter fills
                // the line from the geometry's surface line on read. Once the line has points, it
                // is returned unchanged.
                if (surfaceLine2 != null && surfaceLine2.Geometry.Count == 0 && Geometry.Points.Count > 0)
                {
                    surfaceLine2.Geometry.Points.AddRange(GeometryData.SurfaceLine.Points);
                    var counter = surfaceLine2.CharacteristicPoints.Count;
                }
                return surfaceLine2;
            }
    
            set
            {
                // Replacing the model-created line disposes it once. The incoming line is never
                // disposed by this setter.
                if (value != createdSurfaceLineToDispose && createdSurfaceLineToDispose != null)
                {
                    createdSurfaceLineToDispose.Dispose();
                    createdSurfaceLineToDispose = null;
                }
                if (rtoCalculationgrid != null)
                {
                    // The calculation-grid generator follows the surface line.
                    rtoCalculationgrid.SurfaceLine = value;
                }
                surfaceLine2 = value;
            }
        }

        /// <summary>
        /// Reads through SurfaceLine2, so its lazy fill runs first.
        /// </summary>
        [XmlIgnore]
        public IList<CharacteristicPoint> CharacteristicPoints { get { return SurfaceLine2.CharacteristicPoints; } }

        /// <summary>
        /// Same object as GeometryData, which is the soil profile's geometry; null when there is no
        /// profile.
        /// </summary>
        public Geometry.GeometryData Geometry { get { return GeometryData; } }

        /// <summary>
        /// Get of the current lowest slip plane/slip circle.
        /// </summary>
        public SlidingCurve MinimumSafetyCurve { get; set; }

        /// <summary>
        /// Gets or sets whether to calculate only the minimum safety curve
        /// </summary>
        public bool OnlyMinimumSafetyCurve { get; set; }
        
        /// <summary>
        /// Gets or sets the <see cref="StabilityLocation"/> in <see cref="StabilityModel"/>.
        /// </summary>
        [Validate]
        public StabilityLocation Location
        {
            get
            {
                return location;
            }
            set
            {
                // A replacement location gets this model as owner, as the constructor does for the
                // first one.
                location = value;
                location.StabilityModel = this;
            }
        }

        /// <summary>
        /// The active slipplane constraints. Is validated on validate attribute.
        /// </summary>
        public SlipPlaneConstraints SlipPlaneConstraints
        {
            get { return slipplaneConstraints; }
            set { slipplaneConstraints = value; }
        }

        /// <summary>
        /// The nailLateralStress's value.
        /// </summary>
        public NailLateralStress NailLateralStress
        {
            get { return nailLateralStress; }
            set
            {
                DataEventPublisher.BeforeChange(this, "NailLateralStress");
                nailLateralStress = value;
                DataEventPublisher.AfterChange(this, "NailLateralStress");
            }
        }

        /// <summary>
        /// The nailShearStress's value.
        /// </summary>
        public NailShearStress NailShearStress
        {
            get { return nailShearStress; }
            set
            {
                DataEventPublisher.BeforeChange(this, "NailShearStress");
                nailShearStress = value;
                DataEventPublisher.AfterChange(this, "NailShearStress");
            }
        }

        /// <summary>
        /// True only for the Ultimate lateral-stress option. GetValue exposes it under
        /// "UseLateralShearStress".
        /// </summary>
        public bool UseLateralShearStress { get { return NailLateralStress == NailLateralStress.Ultimate; } }

        /// <summary>
        /// The default nail.
        /// </summary>
        public Nail DefaultNail
        {
            get { return defaultNail; }
            set { defaultNail = value; }
        }

        public SlidingModel SlidingModel { get; set; }

        /// <summary>
        /// The PreconsolidationStressModelFactor's value.
        /// </summary>
        public double PreconsolidationStressModelFactor
        {
            get { return preconsolidationStressModelFactor; }
            set
            {
                DataEventPublisher.BeforeChange(this, "PreconsolidationStressModelFactor");
                preconsolidationStressModelFactor = value;
                DataEventPublisher.AfterChange(this, "PreconsolidationStressModelFactor");
            }
        }

        [Translation("ModelUncertaintyParameter")]
        [Stochast(AutoAssociatedProperty = true)]
        public Stochast ModelUncertaintyParameterStochast
        {
            get
            {
                return modelUncertaintyParameterStochast;
            }
            set
            {
                // SetAndNotify publishes the change under ModelUncertaintyParameter, the property
                // that views bind to.
                this.SetAndNotify(out modelUncertaintyParameterStochast, value, p => p.ModelUncertaintyParameter);
            }
        }

        [Unit(UnitType.Dimensionless)]
        public virtual double ModelUncertaintyParameter
        {
            // The mean passes through TransformerManager, which applies the stability transformer
            // when UpdateProbabilisticTransformer has installed it, so the value read can differ
            // from the stored mean.
            get { return TransformerManager.GetTransformedValue(this, s => s.ModelUncertaintyParameter, ModelUncertaintyParameterStochast.Mean); }
            set
            {
                // The incoming value is transformed back first. When the result equals the current
                // mean, nothing is written or published.
                value = TransformerManager.SetTransformedValue(this, s => s.ModelUncertaintyParameter, value);
                if (value != ModelUncertaintyParameterStochast.Mean)
                {
                    //do not change instead of existing stochast -> we will lose the distribution parameters!
                    DataEventPublisher.BeforeChange(this, "ModelUncertaintyParameter");
                    ModelUncertaintyParameterStochast.Mean = value;
                    DataEventPublisher.AfterChange(this, "ModelUncertaintyParameter");
                }
            }
        }

        /// <summary>
        /// Descriptive lookups give no category, description, format or unit, and report every
        /// property as trivial impact.
        /// </summary>
        public string GetCategory(string property)
        {
            return null;
        }


        public string GetDescription(string property)
        {
            return null;
        }

        public Impact? GetImpact(string property)
        {
            return Impact.Trivial;
        }

        /// <summary>
        /// The model-choice flags are named after their ModelOptions value, so IsUpliftVan gives
        /// "UpliftVan". Every other property gives null.
        /// </summary>
        public string GetName(string property)
        {
            string demoSuffix = String.Format(" ({0})", LocalizationManager.GetTranslatedText(this, "demoCaption"));
            switch (property)
            {
                case "IsBishop":
                    return ModelOptions.Bishop.ToString();
                case "IsSpencer":
                    return ModelOptions.Spencer.ToString();
                case "IsFellenius":
                    return ModelOptions.Fellenius.ToString();
                case "IsUpliftVan":
                    return ModelOptions.UpliftVan.ToString();
                case "IsUpliftSpencer":
                    return ModelOptions.UpliftSpencer.ToString();
                case "IsBishopProbabilityRandomField":
                    return ModelOptions.BishopProbabilityRandomField.ToString();
                case "IsHorizontalBalance":
                    return ModelOptions.HorizontalBalance.ToString();
                default:
                    return null;
            }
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
        /// True if the user has created a custom calculation model.
        /// </summary>
        [XmlIgnore]
        [Impact(Impact.None)]
        public bool UserCalculationModel { get; set; }

        /// <summary>
        /// Gets or sets which type of calculations are used for probabilistic calculations.
        /// </summary>
        [XmlElement("ProbabilisticCalculationType")]
        public ProbabilisticCalculationType ProbabilisticCalculationType
        {
            get { return probabilisticCalculationType; }
            set
            {
                DataEventPublisher.BeforeChange(this, "ProbabilisticCalculationType");
                probabilisticCalculationType = value;
                // The transformer is recomputed inside the change bracket, so listeners reacting
                // to AfterChange already read values transformed under the new type.
                UpdateProbabilisticTransformer();
                DataEventPublisher.AfterChange(this, "ProbabilisticCalculationType");
            }
        }

        [Impact(Impact.None)]
        [XmlIgnore]
        public SlidingSimpleCurve ResultSlidingCurve
        {
            get { return resultSlidingCurve; }
        }

        /// <summary>
        /// Gets and sets the Quarovan.Geotechnics.Soil model.
        /// </summary>
        public Quarovan.Geotechnics.SoilModel SoilModel
        {
            get { return soilModel; }
            set
            {
                if (soilModel != null)
                {
                    // The old soil model is detached from DeleteSoil and disposed before the new
                    // one takes over. The new one follows the current ModelOption and gets
                    // DeleteSoil as its delete-request method.
                    soilModel.Soils.DeleteRequestMethod = null; // disconnect Soils from SoilModel
                    soilModel.Dispose();
                }
                soilModel = value;
                soilModel.ModelOption = ModelOption;
                soilModel.Soils.DeleteRequestMethod = DeleteSoil;
            }
        }
        /// <summary>
        /// Gets and sets the Quarovan.Geotechnics.GeometryData data.
        /// </summary>
        [XmlIgnore]
        public GeometryData GeometryData
        {
            get
            {
                // The geometry lives in the soil profile; this property has no storage of its own.
                return SoilProfile == null ? null : SoilProfile.Geometry;
            }
            set
            {
                if (SoilProfile != null)
                {
                    // A new geometry gets this model registered as its default-geometry listener
                    // and is shared with the waternet model. The surface-line attacher follows it
                    // even when there is no profile.
                    SoilProfile.Geometry = value;
                    SoilProfile.Geometry.GeometryBuilderListenersList[GeometryType.DefaultGeometry] = this;
                    geotechnicsData.Geometry = value;
                }
                surfaceLineAttacher.SurfaceLineProvider = value;
            }
        }

        /// <summary>
        /// Gets and sets the Waternet model.
        /// </summary>
        public Quarovan.Geotechnics.GeotechnicsModel GeotechnicsData
        {
            get { return geotechnicsData; }
            set
            {
                if (geotechnicsData != null)
                {
                    // The previous waternet model is disposed. The external water level shows only
                    // for BishopProbabilityRandomField, a rule the ModelOption setter also keeps.
                    geotechnicsData.Dispose();
                }
                geotechnicsData = value;
                geotechnicsData.IsExternalWaterLevelVisible = ModelOption == ModelOptions.BishopProbabilityRandomField;
            }
        }

        /// <summary>
        /// Gets and sets the Quarovan.Geotechnics.Soil data.
        /// </summary> 
        [Validate]
        [XmlIgnore]
        public IList<Quarovan.Geotechnics.Soil> Soils
        {
            get { return SoilModel.Soils; }
        }

        /// <summary>
        /// Gets the soil layers of the profile.
        /// </summary> 
        [XmlIgnore]
        public List<SoilLayer2D> SoilSurfaces
        {
            get { return SoilProfile.Surfaces; }
        }

        /// <summary>
        /// Gets the stress curve data.
        /// </summary> 
        [XmlIgnore]
        public List<StressCurve> StressCurves
        {
            get { return SoilModel.StressCurves; }
        }

        /// <summary>
        /// Gets the bond stress curve data.
        /// </summary>
        [XmlIgnore]
        public List<BondStressCurve> BondStressCurves
        {
            get { return SoilModel.BondStressCurves; }
        }

        /// <summary>
        /// The calculation the model is made for; new models use the in-process Bishop engine.
        /// </summary>
        public CalculationModel CalculationModel
        {
            get { return calculationModel; }
            set { this.SetAndNotify(out calculationModel, value, m => m.CalculationModel); }
        }

        /// <summary>
        /// The vertical stresses at a chosen x through the soil profile, shown in the geometry.
        /// </summary>
        [XmlIgnore]
        public StressesInGeometry StressesInGeometry
        {
            // Created on first read and kept afterwards.
            get { return stressesInGeometry ?? (stressesInGeometry = new StressesInGeometry(this)); }
        }

        /// <summary>
        /// Gets and Sets the ProbabilisticDefaults data.
        /// </summary>
        public ProbabilisticDefaults ProbabilisticDefaults
        {
            get
            {
                return probabilisticDefaults;
            }
            set
            {
                probabilisticDefaults = value;
            }
        }
        /// <summary>
        /// Gets and sets the soilprofile2D property.
        /// </summary>
        [Validate]
        public Quarovan.Geotechnics.SoilProfile2D SoilProfile
        {
            get
            {
                return soilProfile;
            }
            set
            {
                // A null profile is stored without notification. A new profile gets this model as
                // geometry listener, is handed to the grid generator, shares its geometry with the
                // waternet model, and marks the consolidation matrix for rebuilding.
                soilProfile = value;
                if (soilProfile != null)
                {
                    DataEventPublisher.BeforeChange(this, "SoilProfile");
                    soilProfile.AddGeometryListener(GeometryType.DefaultGeometry, this);
                
                    rtoCalculationgrid.SetSoilProfile2D(soilProfile); //Add listener for reversed surfaceline order check.
                
                    geotechnicsData.Geometry = soilProfile.Geometry;
                    consolidationMatrixDirty = true;

                    DataEventPublisher.AfterChange(this, "SoilProfile");
                }
            }
        }
        /// <summary>
        /// Get the list of multiplication factors applied on cohesion and phi of top shear in case of up lift
        /// </summary>
        public List<MultiplicationFactorOnCPhiForUplift> MultiplicationFactorsCPhiForUpliftList
        {
            get { return multiplicationFactorsCPhiForUpliftList; }
        }

        /// <summary>
        /// returns count of profiles which do not have soil attached.
        /// </summary>
        public int NonMaterialSurfaceCount
        {
            get
            {
                // Counts the layers that have no soil assigned yet.
                int nonMaterialSurfaceCount = 0;
                foreach (SoilLayer2D currentSurface in soilProfile.Surfaces)
                {
                    if (currentSurface.Soil == null)
                    {
                        nonMaterialSurfaceCount++;
                    }
                }
                return nonMaterialSurfaceCount;
            }
        }

        /// <summary>
        /// Gets the validator object.
        /// </summary>
        [XmlIgnore]
        public StabilityModelValidator Validator
        {
            get { return validator; }
        }

        /// <summary>
        /// Gets and sets the counter of soillayers.
        /// </summary>
        [XmlIgnore]
        public long SoilSurfaceNameCounter
        {
            get { return soilSurfaceDescriptionCounter; }
            set { soilSurfaceDescriptionCounter = value; }
        }

        [XmlIgnore]
        public bool IsStressCreated { get; set; }
        
        /// <summary>
        /// Gets the Line load data.
        /// </summary> 
        public List<LineLoad> LineLoads
        {
            get { return lineLoads; }
        }

        /// <summary>
        /// Gets the Nail data.
        /// </summary> 
        public DelegatedList<Nail> Nails
        {
            get { return nails; }
        }

        /// <summary>
        /// Gets and sets the list of TreeOnSlope Generic Input.
        /// </summary>
        public TreeOnSlope TreeOnSlope
        {
            get { return treeOnSlope; }
            set
            {
                treeOnSlope = value;
                if (treeOnSlope != null)
                {
                    treeOnSlope.StabilityModel = this;
                }
            }
        }

        /// <summary>
        /// Gets the Uniform load data.
        /// </summary> 
        public List<UniformLoad> UniformLoads
        {
            get { return uniformLoadsData; }
        }

        /// <summary>
        /// Gets the Stochast of the model. 
        /// </summary>
        public List<Stochast> Stochasts
        {
            get
            {
                // Built on first read. UpdateStochasts appends the model-uncertainty stochast at
                // the end, so the list is not empty after a build; later refreshes come from the
                // event handlers.
                if (stochasts.Count == 0)
                {
                    UpdateStochasts();
                }
                return stochasts;
            }
        }

        /// <summary>
        /// The active earthquake in the model.
        /// </summary>
        public Earthquake Earthquake
        {
            get { return earthquake; }
            set
            {
                // The matrix's consolidators hold the current earthquake: the old one is taken out
                // and the new one put in.
                consolidationMatrix.Consolidators.Remove(earthquake);
                earthquake = value;
                consolidationMatrix.Consolidators.Add(earthquake);
            }
        }
        /// <summary>
        /// The active consolidationload of the model.
        /// </summary>
        public UniformLoad ConsolidationLoad
        {
            get { return consolidationLoad; }
            set
            {
                // Same swap as for the earthquake, so the matrix always refers to the current
                // consolidation load.
                consolidationMatrix.Consolidators.Remove(consolidationLoad);
                consolidationLoad = value;
                consolidationMatrix.Consolidators.Add(consolidationLoad);
            }
        }

        public List<Geotextile> Geotextiles
        {
            get { return geotextiles; }
        }

        /// <summary>
        /// Gets the degrees of consolidation 'table' values.
        /// </summary>
        [XmlElement("ConsolidationValues")]
        public IList<ConsolidationValue> XMLConsolidationValues
        {
            // Reads the matrix field directly, without the rebuild that the ConsolidationMatrix
            // property performs.
            get { return consolidationMatrix.ConsolidationValues; }
        }

        /// <summary>
        /// Gets the degree of consolidation matrix.
        /// </summary>
        [XmlIgnore]
        public DegreeofConsolidationMatrix ConsolidationMatrix
        {
            get
            {
                // Rebuilt on read when the profile or its layer list has changed since the last
                // build.
                if (consolidationMatrixDirty)
                {
                    UpdateConsolidationMatrix();
                }
                return consolidationMatrix;
            }
        }


        /// <summary>
        /// Gets ForbiddenLines Errors.
        /// </summary>
        [XmlIgnore]
        public List<IValidationResult> ForbiddenLineErrorList
        {
            get { return validator.ForbiddenLineErrorList; }
        }

        /// <summary>
        /// Gets GeoTextile Errors.
        /// </summary>
        [XmlIgnore]
        public List<IValidationResult> GeoTextileErrorList
        {
            get { return validator.GeoTextileErrorList; }
        }

        /// <summary>
        /// Gets SlipPlane Errors.
        /// </summary>
        [XmlIgnore]
        public List<IValidationResult> SlipPlaneErrorList
        {
            get { return validator.SlipPlaneErrorList; }
        }

        /// <summary>
        /// Gets LineLoad Errors.
        /// </summary>
        [XmlIgnore]
        public List<IValidationResult> LineLoadErrorList
        {
            get { return validator.LineLoadErrorList; }
        }

        /// <summary>
        /// Gets Nail Errors.
        /// </summary>
        [XmlIgnore]
        public List<IValidationResult> NailErrorList
        {
            get { return validator.NailErrorList; }
        }

        /// <summary>
        /// Gets UniformLoad Errors.
        /// </summary>
        [XmlIgnore]
        public List<IValidationResult> UniformLoadErrorList
        {
            get { return validator.UniformLoadErrorList; }
        }

        /// <summary>
        /// Gets ReferenceLevelLine Errors.
        /// </summary>
        [XmlIgnore]
        public List<IValidationResult> ReferenceLevelLineErrorList
        {
            get { return validator.ReferenceLevelLineErrorList; }
        }
        public ZoneAreas SafetyZoneAreas
        {
            get 
            {
                // Restores the owner if it was cleared, as Dispose does.
                if (zoneAreas.StabilityModel == null)
                {
                    zoneAreas.StabilityModel = this;
                }
                return zoneAreas;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SafetyZoneAreas");
                zoneAreas = value;
                zoneAreas.StabilityModel = this;
                DataEventPublisher.AfterChange(this, "SafetyZoneAreas");
            }
        }

        /// <summary>
        /// Gets and sets model type, bishop is active when true.
        /// </summary>
        public bool IsBishop
        {
            get
            {
                return modelOption == ModelOptions.Bishop;
            }
            set
            {
                // Setting false does nothing; a model is chosen only by setting its flag to true,
                // which goes through ModelOption. The other model flags below work the same way.
                if (value)
                {
                    ModelOption = ModelOptions.Bishop;
                }
            }
        }

        /// <summary>
        /// Gets and sets model type, spencer is active when true.
        /// </summary>
        public bool IsSpencer
        {
            get
            {
                return modelOption == ModelOptions.Spencer;
            }
            set
            {
                if (value)
                {
                    ModelOption = ModelOptions.Spencer;
                }
            }
        }
        /// <summary>
        /// Gets and sets model type, Fellenius is active when true.
        /// </summary>
        public bool IsFellenius
        {
            get
            {
                return modelOption == ModelOptions.Fellenius;
            }
            set
            {
                if (value)
                {
                    ModelOption = ModelOptions.Fellenius;
                }
            }
        }

        /// <summary>
        /// Gets and sets model type, upliftvan is active when true.
        /// </summary>
        public bool IsUpliftVan
        {
            get
            {
                return modelOption == ModelOptions.UpliftVan;
            }
            set
            {
                if (value)
                {
                    ModelOption = ModelOptions.UpliftVan;
                }
            }
        }

        /// <summary>
        /// Gets and sets model type, UpliftSpencer is active when true.
        /// </summary>
        public bool IsUpliftSpencer
        {
            get
            {
                return modelOption == ModelOptions.UpliftSpencer;
            }
            set
            {
                if (value)
                {
                    ModelOption = ModelOptions.UpliftSpencer;
                }
            }
        }

        /// <summary>
        /// Gets and sets model type, BishopProbabilityRandomField is active when true.
        /// </summary>
        public bool IsBishopProbabilityRandomField
        {
            get
            {
                return modelOption == ModelOptions.BishopProbabilityRandomField;
            }
            set
            {
                if (value)
                {
                    ModelOption = ModelOptions.BishopProbabilityRandomField;
                }
            }
        }

        /// <summary>
        /// Gets and sets model type, HorizontalBalance is active when true.
        /// </summary>
        public bool IsHorizontalBalance
        {
            get
            {
                return modelOption == ModelOptions.HorizontalBalance;
            }
            set
            {
                if (value)
                {
                    ModelOption = ModelOptions.HorizontalBalance;
                }
            }
        }

        /// <summary>
        /// Specifies if the zoneplot should be generated.
        /// </summary>
        public bool HasZonePlot
        {
            get
            {
                // Zone plots are off for the random-field and horizontal-balance models, whatever
                // is stored. The stored choice applies again once another model is picked.
                if (modelOption == ModelOptions.BishopProbabilityRandomField || modelOption == ModelOptions.HorizontalBalance)
                {
                    return false;
                }
                return hasZonePlot;
            }
            set
            {
                if (value != hasZonePlot)
                {
                    DataEventPublisher.BeforeChange(this, "HasZonePlot");
                    hasZonePlot = value;
                    DataEventPublisher.AfterChange(this, "HasZonePlot");
                }
            }
        }

        public bool HasGeotextile
        {
            get
            {
                return hasGeotextile;
            }
            set
            {
                if (value != hasGeotextile)
                {
                    DataEventPublisher.BeforeChange(this, "HasGeotextile");
                    hasGeotextile = value;
                    DataEventPublisher.AfterChange(this, "HasGeotextile");
                }
            }
        }

        /// <summary>
        /// The amount of slices requested to be used for calculation of the slip circle, slip plane or moving grid models.
        /// Stability model will try and use (at least) this amount of slices, but can use more.
        /// </summary>
        [XmlIgnore]
        [Unit(UnitType.Count)]
        [Minimum(1, true, 1e-6)]
        [Maximum(999, true, 1e-6)]
        [ValidationIgnore]
        public int RequestedNumberOfSlices
        {
            get
            {
               // The three circle models share StriveCircle, Spencer uses StriveSpencer, and every
               // other model uses StriveLift. With no slice data, as after DisposeObjects, the
               // getter returns 0.
               if (sliceData != null)
               {
                    if (modelOption == ModelOptions.Bishop || modelOption == ModelOptions.Fellenius ||
                        modelOption == ModelOptions.BishopProbabilityRandomField)
                    {
                        return sliceData.StriveCircle;
                    }
                    if (modelOption == ModelOptions.Spencer)
                    {
                        return sliceData.StriveSpencer;
                    }
                    return sliceData.StriveLift;
               }
               return 0;
            }
            set
            {
                // The setter picks the same field by model and publishes only when the value
                // actually changes.
                if (modelOption == ModelOptions.Bishop || modelOption == ModelOptions.Fellenius ||
                        modelOption == ModelOptions.BishopProbabilityRandomField)
                {
                    if (value != sliceData.StriveCircle)
                    {
                        DataEventPublisher.BeforeChange(this, "RequestedNumberOfSlices");
                        sliceData.StriveCircle = value;
                        DataEventPublisher.AfterChange(this, "RequestedNumberOfSlices");
                    }
                }
                else if (modelOption == ModelOptions.Spencer)
                {
                    if (value != sliceData.StriveSpencer)
                    {
                        DataEventPublisher.BeforeChange(this, "RequestedNumberOfSlices");
                        sliceData.StriveSpencer = value;
                        DataEventPublisher.AfterChange(this, "RequestedNumberOfSlices");
                    }
                }
                else
                {
                    if (value != sliceData.StriveLift)
                    {
                        DataEventPublisher.BeforeChange(this, "RequestedNumberOfSlices");
                        sliceData.StriveLift = value;
                        DataEventPublisher.AfterChange(this, "RequestedNumberOfSlices");
                    }
                }
            }
        }

        /// <summary>
        /// Show all slices, such that they do not exceed the given slice width
        /// </summary>
        [Unit(UnitType.LengthMeter)]
        [Minimum(0.01, true, 1e-6)]
        [Maximum(100, true, 1e-6)]
        public double MaximumSliceWidth
        {
            get { return maximumSliceWidth; }
            set
            {
                DataEventPublisher.BeforeChange(this, "MaximumSliceWidth");
                maximumSliceWidth = value;
                DataEventPublisher.AfterChange(this, "MaximumSliceWidth");
            }
        }

        public GridOrientation GridOrientation
        {
            get { return slipCircle.Orientation; }
            set
            {
                // Stored on the slip circle and mirrored to the grid generator as InwardStability,
                // true only for Inwards.
                DataEventPublisher.BeforeChange(this, "GridOrientation");
                slipCircle.Orientation = value;
                rtoCalculationgrid.InwardStability = (value == GridOrientation.Inwards);
                DataEventPublisher.AfterChange(this, "GridOrientation");
            }
        }
        /// <summary>
        /// Gets and sets slice data.
        /// </summary>
        public SliceData SliceData
        {
            get { return sliceData; }
            set { sliceData = value; }
        }

        public IList<SlipPlane> SlipPlanes
        {
            // Exposes the delegated list, so planes added through it also run AddSlipPlane.
            get { return slipPlaneList; }
        }

        public SlipPlaneUpliftVan SlipPlaneUpliftVan
        {
            get { return slipPlaneUpliftVan; }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipPlaneUpliftVan");
                slipPlaneUpliftVan = value;
                // The new set-up follows the current model option and gets this model as owner.
                slipPlaneUpliftVan.ModelOption = ModelOption;
                slipPlaneUpliftVan.StabilityModel = this;
                DataEventPublisher.AfterChange(this, "SlipPlaneUpliftVan");
            }
        }

        public List<ForbiddenLines> ForbiddenLinesList
        {
            get { return forbiddenLinesList; }
        }

        public HorizontalBalance HorizontalBalance
        {
            get { return horizontalBalance; }
            set
            {
                DataEventPublisher.BeforeChange(this, "HorizontalBalance");
                horizontalBalance = value;
                DataEventPublisher.AfterChange(this, "HorizontalBalance");
            }
        }

        [Validate]
        public ReferenceLevelLine ReferenceLevelLine
        {
            get { return referenceLevelLine; }
            set
            {
                DataEventPublisher.BeforeChange(this, "ReferenceLevelLine");
                referenceLevelLine = value;
                DataEventPublisher.AfterChange(this, "ReferenceLevelLine");
            }
        }
        
        public GeometryObject CurrentSlipCircle
        {
            get
            {
                // Returns the object the current model searches with. Bishop and Fellenius use the
                // slip circle, UpliftVan the Uplift-Van set-up, HorizontalBalance the calculation
                // area, and Spencer the first slip plane, created with one point at the origin
                // when none exists. Other models return null.
                if (modelOption == ModelOptions.Bishop || modelOption == ModelOptions.Fellenius)
                {
                    return SlipCircle;
                }
                if (modelOption == ModelOptions.UpliftVan)
                {
                    return SlipPlaneUpliftVan;
                }
                if (modelOption == ModelOptions.HorizontalBalance)
                {
                    return HorizontalBalance;
                }
                if (modelOption == ModelOptions.Spencer)
                {
                    if (SlipPlanes.Count < 1)
                    {
                        var points = new List<GeometryPoint>
                                         {
                                             new GeometryPoint(0.0, 0.0, 0.0)
                                         };
                        CreateSlipPlane(points, false);
                    }
                    return SlipPlanes[0];
                }
                return null;
            }
        }

        public SlipCircle SlipCircle
        {
            get
            {                
                // Each read sets the owner again, which restores it after Dispose cleared it.
                if (slipCircle != null) slipCircle.StabilityModel = this;
                return slipCircle;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipCircle");
                // The replaced circle is disposed unless the same circle is assigned again.
                if (slipCircle != null && slipCircle != value) slipCircle.Dispose();
                slipCircle = value;
                if (slipCircle != null) slipCircle.StabilityModel = this;
                DataEventPublisher.AfterChange(this, "SlipCircle");
            }
        }

        /// <summary>
        /// gets or sets the index of calculating the degree of consolidation
        /// </summary>
        [XmlIgnore]
        public int CurrentDegreeOfConsolidationIndex { get; set; }
        /// <summary>
        /// Gets or sets if fixed point is visble in graphic view.
        /// </summary>
        [XmlIgnore]
        public bool IsFixedPointVisble { get; set; }

        [XmlIgnore]
        public ZoneAreas ZoneAreas
        {
            // Plain access, without the owner repair and notifications that SafetyZoneAreas
            // performs.
            get { return zoneAreas; }
            set { zoneAreas = value; }
        }

        /// <summary>
        /// Integer describing slipplane interval.
        /// </summary>
        public int SlipInterval
        {
            get { return slipInterval; }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipInterval");
                slipInterval = value;
            }
        }

        public bool GenerateSlipPlane
        {
            get
            {
                return generateSlipPlane;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "GenerateSlipPlane");
                generateSlipPlane = value;
                DataEventPublisher.AfterChange(this, "GenerateSlipPlane");
            }
        }

        /// <summary>
        /// Gets or sets whether to automatically generate Geneticspencer
        /// </summary>
        public bool AutoGenerateGeneticSpencer
        {
            get
            {
                return autoGenerateGeneticSpencer;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "AutoGenerateGeneticSpencer");
                autoGenerateGeneticSpencer = value;
                DataEventPublisher.AfterChange(this, "AutoGenerateGeneticSpencer");
            }
        }

        /// <summary>
        /// The Slip Plane Position: Low or High inside dike.
        /// </summary>
        public SlipPlanePosition SlipPlanePosition
        {
            get
            {
                return slipPlanePosition;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipPlanePosition");
                slipPlanePosition = value;
                DataEventPublisher.AfterChange(this, "SlipPlanePosition");
            }
        }
        /// <summary>
        /// The slip plane position is low when true.
        /// </summary>
        [XmlIgnore]
        public bool IsLowSlipPlanes
        {
            get { return SlipPlanePosition == SlipPlanePosition.Low; }
            set { if (value) SlipPlanePosition = SlipPlanePosition.Low; }
        }
        /// <summary>
        /// The slip plane position is high when true.
        /// </summary>
        [XmlIgnore]
        public bool IsHighSlipPlanes
        {
            get { return SlipPlanePosition == SlipPlanePosition.High; }
            set { if (value) SlipPlanePosition = SlipPlanePosition.High; }
        }
        /// <summary>
        /// The amount of traversalgrid points.
        /// </summary>
        [Minimum(2, true, 1e-6)]
        [Maximum(100, true, 1e-6)]
        public int TraversalGridPoints
        {
            get { return traversalGridPoints; }
            set
            {
                DataEventPublisher.BeforeChange(this, "TraversalGridPoints");
                traversalGridPoints = value;
                DataEventPublisher.AfterChange(this, "TraversalGridPoints");
            }
        }

        /// <summary>
        /// Gets the amount of generated planes.
        /// </summary>
        public int GeneratedPlanes
        {
            get
            {
                if (SlipPlanes.Count > 0)
                {
                    // Returns traversalGridPoints to the power of the first plane's point count: 2
                    // points per position and a 4-point plane give 2^4 = 16 planes. Without slip
                    // planes the result is 0.
                    return (int) Math.Pow(Convert.ToDouble(traversalGridPoints),
                                          Convert.ToDouble(SlipPlanes[0].Points.Count));
                }
                return 0;
            }
        }

        /// <summary>
        /// True if the calculation grid of slipcircle or slipplane may be moved.
        /// </summary>
        public bool MoveGrid
        {
            // Spencer never moves the grid; every other model uses the stored choice.
            get { return modelOption != ModelOptions.Spencer && moveGrid; }
            set
            {
                DataEventPublisher.BeforeChange(this, "MoveGrid");
                moveGrid = value;
                DataEventPublisher.AfterChange(this, "MoveGrid");
            }
        }

        /// <summary>
        /// Precise genetic algorithm.
        /// </summary>
        public bool PreciseGA
        {
            get
            {
                return preciseGA;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PreciseGA");
                preciseGA = value;
                DataEventPublisher.AfterChange(this, "PreciseGA");
            }
        }
        /// <summary>
        /// True if genetic algorithm is used.
        /// </summary>
        [Obsolete("Use SearchAlgorithm instead")]
        [XmlIgnore]
        public bool GeneticAlgorithm
        {
            // Read through SearchAlgorithm. Setting true selects the genetic search; setting false
            // does nothing.
            get { return SearchAlgorithm == SearchAlgorithm.Genetic; }
            set { if (value) UseGenetic = true; }
        }

        /// <summary>
        /// Gets and sets value for SearchAlgorithm
        /// </summary>
        public SearchAlgorithm SearchAlgorithm
        {
            get
            {
                // Only Bishop, Spencer and UpliftVan use the stored choice; every other model
                // reports Grid. The setter stores the choice under any model, so it comes back
                // when one of those three is selected again.
                if (ModelOption == ModelOptions.Bishop || ModelOption == ModelOptions.Spencer || ModelOption == ModelOptions.UpliftVan)
                {
                    return searchAlgorithm;
                }
                return SearchAlgorithm.Grid;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SearchAlgorithm");
                searchAlgorithm = value;
                DataEventPublisher.AfterChange(this, "SearchAlgorithm");
            }
        }

        /// <summary>
        /// True if the grid search algorithm is used for calculations.
        /// </summary>
        public bool UseGrid
        {
            get { return SearchAlgorithm == SearchAlgorithm.Grid; }
            // As with the model flags, only true selects an algorithm; false leaves the current
            // choice unchanged.
            set { if (value) SearchAlgorithm = SearchAlgorithm.Grid; }
        }
        /// <summary>
        /// True if the genetic search algorithm is used for calculations.
        /// </summary>
        public bool UseGenetic
        {
            get { return SearchAlgorithm == SearchAlgorithm.Genetic; }
            set { if (value) SearchAlgorithm = SearchAlgorithm.Genetic; }
        }

        public bool UseLevenbergMarquardt
        {
            get { return SearchAlgorithm == SearchAlgorithm.LevenbergMarquardt; }
            set { if (value) SearchAlgorithm = SearchAlgorithm.LevenbergMarquardt; }
        }

        public bool UseGaAndLevenbergMarquardt
        {
            get { return SearchAlgorithm == SearchAlgorithm.GeneticAndLevenbergMarquardt; }
            set { if (value) SearchAlgorithm = SearchAlgorithm.GeneticAndLevenbergMarquardt; }
        }
        /// <summary>
        /// Genetic Algorithm precision setting.
        /// </summary>
        [Minimum(0, true, 1e-6)]
        [Maximum(1, true, 1e-6)]
        [XmlOldName("MinReqPercForcePointsInSlices")]
        [Unit(UnitType.Fraction)]
        public double RequiredForcePointsInSlices
        {
            get
            {
                return requiredForcePointsInSlices;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "RequiredForcePointsInSlices");
                requiredForcePointsInSlices = value;
                DataEventPublisher.AfterChange(this, "RequiredForcePointsInSlices");
            }
        }

        /// <summary>
        /// The max angle between two of the vertical lines between slices.
        /// </summary>
        [Minimum(0, true, 1e-6)]
        [Maximum(180, true, 1e-6)]
        [Unit(UnitType.DegreesReal)]
        public double MaxAllowedAngleBetweenSlices
        {
            get { return maxAllowedAngleBetweenSlices; }
            set
            {
                DataEventPublisher.BeforeChange(this, "MaxAllowedAngleBetweenSlices");
                maxAllowedAngleBetweenSlices = value;
                DataEventPublisher.AfterChange(this, "MaxAllowedAngleBetweenSlices");
            }
        }

        /// <summary>
        /// GeneticAlgorithmOptions
        /// </summary>
        [Validate]
        public GeneticAlgorithmOptions GeneticAlgorithmOptions { get; set; }

        /// <summary>
        /// The Levenberg-Marquardt settings used by the stability model for slip circle and slip plane optimizations
        /// </summary>
        [Validate]
        public LevenbergMarquardtOptions LevenbergMarquardtOptions
        {
            get { return levenbergMarquardtOptions; }
            set { levenbergMarquardtOptions = value; }
        }
        /// <summary>
        /// Move the grid around for dijkstra based model.
        /// </summary>
        [Minimum(0, true, 1e-6)]
        [Maximum(1000, true, 1e-6)]
        public int NumberOfGridMoves
        {
            get { return numberOfGridMoves; }
            set
            {
                DataEventPublisher.BeforeChange(this, "NumberOfGridMoves");
                numberOfGridMoves = value;
            }
        }

        /// <summary>
        /// The starting safety factor used for the uplift van bishop model.
        /// </summary>
        [Maximum(100, true, 1e-6)]
        [Unit(UnitType.Dimensionless)]
        [Minimum(0, true, 1e-6)]
        public double StartValueSafetyFactor
        {
            get { return startValueSafetyFactor; }
            set
            {
                DataEventPublisher.BeforeChange(this, "StartValueSafetyFactor");
                startValueSafetyFactor = value;
                DataEventPublisher.AfterChange(this, "StartValueSafetyFactor");
            }
        }

        /// <summary>
        /// The endsection friction is activated when true.
        /// </summary>
        public bool IsEndSectionFrictionUsed
        {
            get
            {
                return isEndSectionFrictionUsed;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "IsEndSectionFrictionUsed");
                isEndSectionFrictionUsed = value;
                DataEventPublisher.AfterChange(this, "IsEndSectionFrictionUsed");
            }
        }

        /// <summary>
        /// Gets and sets model option.
        /// </summary>
        public ModelOptions ModelOption
        {
            get { return modelOption; }
            set
            {
                // Only a real change publishes. The new option is pushed to the soil model, to the
                // waternet model's external-water-level visibility, to the slip circle and to the
                // Uplift-Van set-up, all between BeforeChange and AfterChange.
                if (value != modelOption)
                {
                    DataEventPublisher.BeforeChange(this, "ModelOption");
                    modelOption = value;
                    DataEventPublisher.Changed(this);
                    if (SoilModel != null)
                    {
                        SoilModel.ModelOption = ModelOption;
                    }
                    if (GeotechnicsData != null)
                    {
                        GeotechnicsData.IsExternalWaterLevelVisible = ModelOption == ModelOptions.BishopProbabilityRandomField;
                    }
                    slipCircle.StabilityModel = this; //To show if links between points needs to be visible.
                    slipPlaneUpliftVan.ModelOption = value;
                    DataEventPublisher.AfterChange(this, "ModelOption");
                }
            }
        }

        /// <summary>
        /// The default material model.
        /// </summary> 
        public ShearStrengthModel DefaultShearStrengthModel
        {
            get { return defaultShearStrengthModel; }
            set
            {
                if (value != defaultShearStrengthModel)
                {
                    DataEventPublisher.BeforeChange(this, "DefaultShearStrengthModel");
                    defaultShearStrengthModel = value;
                    DataEventPublisher.AfterChange(this, "DefaultShearStrengthModel");
                    // Soils that follow the default each get an AfterChange on
                    // "ShearStrengthModel", since their effective model changed while their own
                    // setting did not.
                    foreach (Quarovan.Geotechnics.Soil soil in SoilModel.Soils)
                    {
                        if (soil.UseDefaultShearStrengthModel)
                        {
                            DataEventPublisher.AfterChange(soil, "ShearStrengthModel");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// the Default Measurement system: metric or imperial.
        /// </summary>
        public Measurement Measurement
        {
            get { return measurement; }
            set
            {
                if (value != measurement)
                {
                    DataEventPublisher.BeforeChange(this, "Measurement");
                    measurement = value;
                    DataEventPublisher.AfterChange(this, "Measurement");
                }
            }
        }
        /// <summary>
        /// Tells whether to use reliability.
        /// </summary>
        public bool IsReliability
        {
            // Backed by a static flag on ReliabilityView, so the value is shared by every model in
            // the process.
            get { return Quarovan.Probabilistic.ReliabilityView.IsReliability; }
            set
            {
                if (value != Quarovan.Probabilistic.ReliabilityView.IsReliability)
                {
                    DataEventPublisher.BeforeChange(this, "IsReliability");
                    Quarovan.Probabilistic.ReliabilityView.IsReliability = value;
                    UpdateProbabilisticTransformer();
                    DataEventPublisher.AfterChange(this, "IsReliability");
                    
                    // Unless publishing is paused, every soil and every preconsolidation stress is
                    // republished, so their listeners refresh under the new mode.
                    if (!DataEventPublisher.IsDataEventPublishStopped)
                    {
                        foreach (Quarovan.Geotechnics.Soil soil in Soils)
                        {
                            DataEventPublisher.AfterChange(soil);
                        }
                        foreach (PreConsolidationStress stress in SoilProfile.PreconsolidationStresses)
                        {
                            DataEventPublisher.AfterChange(stress);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Default Analysis mode for reliability.
        /// </summary>
        [XmlElement("DefaultInputModeAnalysisOption")]
        public ReliabilityAnalysisOption DefaultInputModeAnalysisOption
        {
            get
            {
                return defaultInputModeAnalysisOption;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "DefaultInputModeAnalysisOption");
                defaultInputModeAnalysisOption = value;
                // Changing the analysis option recomputes which transformer TransformerManager
                // uses.
                UpdateProbabilisticTransformer();
                DataEventPublisher.AfterChange(this, "DefaultInputModeAnalysisOption");
            }
        }

        /// <summary>
        /// True only for the Ultimate shear-stress option.
        /// </summary>
        public bool UseNailShearStress { get { return NailShearStress == NailShearStress.Ultimate; } }

        /// <summary>
        /// Nails are added to stability calaculations.
        /// </summary>
        public bool HasNails
        {
            get
            {
                return hasNails;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HasNails");
                hasNails = value;
                DataEventPublisher.AfterChange(this, "HasNails");
            }
        }

        /// <summary>
        /// Project info.
        /// </summary>
        public Project ProjectInfo
        {
            get { return projectInfo; }
            set { projectInfo = value; }
        }
        #endregion
        /// <summary>
        /// Selects calculationtype for reliability methods.
        /// </summary>
        private void UpdateProbabilisticTransformer()
        {
            // The stability transformer is installed only when reliability is on and either the
            // DeterministicDesign calculation type or the design-value analysis option is chosen.
            // Every other combination clears TransformerManager's transformer.
            if (IsReliability)
            {
                if (probabilisticCalculationType == ProbabilisticCalculationType.DeterministicDesign ||
                    defaultInputModeAnalysisOption == ReliabilityAnalysisOption.DesignvalueMethod)
                {
                    TransformerManager.Transformer = stabilityTransformer;
                }
                else
                {
                    TransformerManager.Transformer = null;
                }
            }
            else
            {
                TransformerManager.Transformer = null;
            }
        }


        private bool DeleteSoil(Quarovan.Geotechnics.Soil soil)
        {
            // Remove Soil(state) from model only when it is not used any more
            return SoilProfile.Surfaces.All(p => p.Soil != soil);
        }

        private void UpdateStochasts()
        {
            // Rebuilds from scratch: first each soil's visible stochasts, then the
            // preconsolidation stress stochasts when reliability is on, and the model-uncertainty
            // stochast last.
            stochasts.Clear();
            foreach (Quarovan.Geotechnics.Soil soil in Soils)
            {
                UpdateStochasts(soil);
            }
            if (Quarovan.Probabilistic.ReliabilityView.IsReliability)
            {
                stochasts.AddRange(SoilProfile.PreconsolidationStresses.Select(p => p.StressStochast));
            }
            stochasts.Add(ModelUncertaintyParameterStochast);
        }

        private void UpdateStochasts(object stochastOwner)
        {
            if (stochastOwner != null)
            {
                Stochast stochast;
                bool stochastVisible;
                // Reads every public property whose type is exactly Stochast by reflection. An
                // owner implementing IVisibleEnabled decides per property name whether that
                // stochast shows. Visible ones are added once and hidden ones removed, so a later
                // call for the same soil brings the list in line with it.
                foreach (PropertyInfo pi in stochastOwner.GetType().GetProperties())
                {
                    if (pi.PropertyType.Equals(typeof(Stochast)))
                    {
                        stochast = (Stochast)pi.GetValue(stochastOwner, null);
                        stochastVisible = true;
                        if (stochastOwner is IVisibleEnabled)
                        {
                            stochastVisible = ((IVisibleEnabled)stochastOwner).IsVisible(pi.Name);
                        }
                        if (stochastVisible)
                        {
                            if (!stochasts.Contains(stochast))
                            {
                                stochasts.Add(stochast);
                            }
                        }
                        else
                        {
                            stochasts.Remove(stochast);
                        }
                    }
                }
            }
        }

        private void UpdateConsolidationMatrix()
        {
            // The flag is cleared first because UpdateConsolidatorsAndConsolidated reads the
            // ConsolidationMatrix property, which would otherwise rebuild again.
            consolidationMatrixDirty = false;
            consolidationMatrix.Consolidators.Clear();
            consolidationMatrix.Consolidated.Clear();
            // Consolidators are the consolidation load, the earthquake and every layer; the
            // consolidated entries are every layer.
            consolidationMatrix.Consolidators.Add(ConsolidationLoad);
            consolidationMatrix.Consolidators.Add(Earthquake);
            foreach (SoilLayer2D soilSurf in SoilProfile.Surfaces)
            {
                consolidationMatrix.Consolidators.Add(soilSurf);
            }
            foreach (SoilLayer2D soilSurf in SoilProfile.Surfaces)
            {
                consolidationMatrix.Consolidated.Add(soilSurf);
            }
            UpdateConsolidatorsAndConsolidated();
            DataEventPublisher.AfterChange(consolidationMatrix);
        }

        private void UpdateConsolidatorsAndConsolidated()
        {
            object consolidator, consolidated;
            // The stored values are copied before the collection is cleared and then written back,
            // each retargeted to the current objects. Any uniform load maps to ConsolidationLoad,
            // any earthquake to Earthquake, and a layer no longer in the profile to the
            // replacement found by FindSoilLayer.
            var storedValues = consolidationMatrix.ConsolidationValues.ToList();
            consolidationMatrix.ConsolidationValues.Clear();
            foreach (ConsolidationValue consolidationValue in storedValues)
            {
                consolidator = consolidationValue.Consolidator;
                consolidated = consolidationValue.Consolidated;

                if (consolidator is UniformLoad)   
                {
                    consolidator = ConsolidationLoad;
                }
                if (consolidator is Earthquake)
                {
                    consolidator = Earthquake;
                }
                if (consolidator is SoilLayer2D && !SoilProfile.Surfaces.Contains((SoilLayer2D) consolidator))
                {
                    consolidator = FindSoilLayer((SoilLayer2D) consolidator);
                }

                if (consolidated is SoilLayer2D && !SoilProfile.Surfaces.Contains((SoilLayer2D) consolidated))
                {
                    consolidated = FindSoilLayer((SoilLayer2D) consolidated);
                }

                ConsolidationMatrix.SetConsolidation(consolidator, consolidated, consolidationValue.Value);
            }
        }

        private SoilLayer2D FindSoilLayer(SoilLayer2D originalLayer)
        {
            // First tries the layer on the very same geometry surface. Failing that, it takes the
            // first layer whose bounds match on all four sides within 1e-5, and returns null when
            // neither exists.
            foreach (SoilLayer2D soilLayer in SoilProfile.Surfaces)
            {
                if (soilLayer.GeometrySurface == originalLayer.GeometrySurface)
                {
                    return soilLayer;
                }
            }
            GeometryBounds geometry = originalLayer.GeometrySurface.GetGeometryBounds();

            foreach (SoilLayer2D soilLayer in SoilProfile.Surfaces)
            {
                var newBounds = soilLayer.GeometrySurface.GetGeometryBounds();
                if (Routines2D.AreEqual(newBounds.Left, geometry.Left, 1e-5)
                    && Routines2D.AreEqual(newBounds.Right, geometry.Right, 1e-5)
                    && Routines2D.AreEqual(newBounds.Top, geometry.Top, 1e-5)
                    && Routines2D.AreEqual(newBounds.Bottom, geometry.Bottom, 1e-5)
                    )
                {
                    return soilLayer;
                }
            }
            return null;
        }
        /// <summary>
        /// Objects to dispose when object is closed in UI.
        /// </summary>
        public void DisposeObjects()
        {
            Dispose();
            // After Dispose the main references are dropped; RequestedNumberOfSlices then reads 0
            // and SlipCircle returns null.
            referenceLevelLine = null;
            soilProfile = null;
            horizontalBalance = null;
            slipCircle = null;
            slipPlaneUpliftVan = null;
            sliceData = null;
            zoneAreas = null;
        }

        public void UpdateCounters()
        {
            // For each kind of object, the next name number is the highest number found in the
            // names when that exceeds the count, and otherwise the count plus one. Example: line
            // loads named "Line load 1" and "Line load 2" give highest 2, which is not above the
            // count 2, so the counter becomes 3.
            long num = lineLoads.Count;
            long counterMax = 1;
            foreach (LineLoad line in lineLoads)
            {
                string countID = "";
                if ((GeneralMathRoutines.GetContainingValue(line.Name, ref countID)) && (counterMax < Int64.Parse(countID)))
                {
                    counterMax = Int64.Parse(countID);
                }
            }
            if (counterMax > num)
            {
                lineLoadDescriptionCounter = counterMax;
            }
            else
            {
                lineLoadDescriptionCounter = num + 1;
            }

            num = Nails.Count;
            counterMax = 1;
            foreach (Nail line in nails)
            {
                string countID = "";
                if ((GeneralMathRoutines.GetContainingValue(line.Name, ref countID)) && (counterMax < Int64.Parse(countID)))
                {
                    counterMax = Int64.Parse(countID);
                }
            }
            if (counterMax > num)
            {
                nailDescriptionCounter = counterMax;
            }
            else
            {
                nailDescriptionCounter = num + 1;
            }

            num = uniformLoadsData.Count;
            counterMax = 1;
            foreach (UniformLoad line in uniformLoadsData)
            {
                string countID = "";
                if ((GeneralMathRoutines.GetContainingValue(line.Name, ref countID)) && (counterMax < Int64.Parse(countID)))
                {
                    counterMax = Int64.Parse(countID);
                }
            }
            if (counterMax > num)
            {
                uniformLoadDescriptionCounter = counterMax;
            }
            else
            {
                uniformLoadDescriptionCounter = num + 1;
            }

            // Slip planes start from 0 and take the count itself, not count plus one, because
            // Create pre-increments this counter. Two planes numbered 1 and 2 leave it at 2, and
            // the next plane becomes "Slip plane 3".
            num = SlipPlanes.Count;
            counterMax = 0;
            foreach (SlipPlane line in slipPlaneList)
            {
                string countID = "";
                if ((GeneralMathRoutines.GetContainingValue(line.Name, ref countID)) && (counterMax < Int64.Parse(countID)))
                {
                    counterMax = Int64.Parse(countID);
                }
            }
            if (counterMax > num)
            {
                curveDescriptionCounter = counterMax;
            }
            else
            {
                curveDescriptionCounter = num;
            }

            num = forbiddenLinesList.Count;
            counterMax = 1;
            foreach (ForbiddenLines line in forbiddenLinesList)
            {
                string countID = "";
                if ((GeneralMathRoutines.GetContainingValue(line.Name, ref countID)) && (counterMax < Int64.Parse(countID)))
                {
                    counterMax = Int64.Parse(countID);
                }
            }
            if (counterMax > num)
            {
                forbiddenLineCounter = counterMax;
            }
            else
            {
                forbiddenLineCounter = num + 1;
            }

            num = Geotextiles.Count;
            counterMax = 1;
            foreach (Geotextile line in Geotextiles)
            {
                string countID = "";
                if ((GeneralMathRoutines.GetContainingValue(line.Name, ref countID)) && (counterMax < Int64.Parse(countID)))
                {
                    counterMax = Int64.Parse(countID);
                }
            }

            // Soil surfaces follow the same rule as the loads, with the result feeding Create's
            // "Soil surface N" names.
            num = soilProfile.Surfaces.Count;
            counterMax = 1;
            foreach (SoilLayer2D line in soilProfile.Surfaces)
            {
                string countID = "";
                if ((GeneralMathRoutines.GetContainingValue(line.Name, ref countID)) && (counterMax < Int64.Parse(countID)))
                {
                    counterMax = Int64.Parse(countID);
                }
            }
            if (counterMax > num)
            {
                soilSurfaceDescriptionCounter = counterMax;
            }
            else
            {
                soilSurfaceDescriptionCounter = num + 1;
            }
        }
        /// <summary>
        /// Creates a new IGeometryObject if aData type is applicable.
        /// </summary>
        /// <param name="aData">Object which type is determined and cast, if valid.</param>
        /// <returns></returns>
        public IGeometryObject Create(IGeometryObject aData)
        {
            // A null input returns null. The branch is chosen by exact runtime type, so subclasses
            // of these types fall through and are returned without being added.
            if (aData == null) return null;
            DataEventPublisher.BeforeChange(this);
            if (aData.GetType() == typeof(SoilLayer2D))
            {
                DataEventPublisher.BeforeChange(this.soilProfile.Surfaces);

                // Keeps the counter ahead of the layer count: with one layer and the counter at 1,
                // it first moves to 2, so the new layer becomes "Soil surface 2".
                if (soilSurfaceDescriptionCounter == this.soilProfile.Surfaces.Count)
                {
                    soilSurfaceDescriptionCounter++;
                }

                var soilSurfaceData = aData as SoilLayer2D;
                this.soilProfile.Surfaces.Add(soilSurfaceData);
                soilSurfaceData.Name = "Soil surface " + soilSurfaceDescriptionCounter++;

                DataEventPublisher.DataListModified(this.soilProfile.Surfaces);
            }
            else if (aData.GetType() == typeof(LineLoad))
            {
                LineLoad nLine = aData as LineLoad;
                lineLoads.Add(nLine);
                // Post-increment: the name uses the current counter value, which then points at
                // the next number.
                nLine.Name = "Line load " + lineLoadDescriptionCounter++;
                DataEventPublisher.DataListModified(this.lineLoads);
            }
            else if (aData.GetType() == typeof(Nail))
            {
                Nail nNail = aData as Nail;
                nails.Add(nNail);
                nNail.Name = "Nail " + nailDescriptionCounter++;
                DataEventPublisher.DataListModified(this.nails);
            }
            else if (aData.GetType() == typeof(TreeOnSlope))
            {
                // Single-instance kinds (the tree, the reference level line, the earthquake and
                // the calculation area) replace the current object instead of joining a list.
                var newTreeOnSlope = aData as TreeOnSlope;
                newTreeOnSlope.Name = "Tree on slope";
                TreeOnSlope = newTreeOnSlope;
                DataEventPublisher.Create(newTreeOnSlope);
            }
            else if (aData.GetType() == typeof(ReferenceLevelLine))
            {
                var refLevelLine = aData as ReferenceLevelLine;
                refLevelLine.Name = "Reference level line";

                referenceLevelLine = refLevelLine;
                DataEventPublisher.Create(refLevelLine);
            }
            else if (aData.GetType() == typeof(UniformLoad))
            {
                UniformLoad nUniformLoad = aData as UniformLoad;
                uniformLoadsData.Add(nUniformLoad);
                nUniformLoad.Name = "Uniform load " + uniformLoadDescriptionCounter++;
                DataEventPublisher.DataListModified(this.uniformLoadsData);
            }
            else if (aData.GetType() == typeof(Earthquake))
            {
                var newEarthquake = aData as Earthquake;
                newEarthquake.Name = "Earthquake";
                Earthquake = newEarthquake;
            }
            else if (aData.GetType() == typeof(SlipPlane))
            {
                var newSlideCurve = aData as SlipPlane;
                slipPlaneList.Add(newSlideCurve);
                // Pre-increment, so the counter holds the number just used.
                newSlideCurve.Name = "Slip plane " + ++curveDescriptionCounter;
                DataEventPublisher.DataListModified(this.slipPlaneList);
            }
            else if (aData.GetType() == typeof(HorizontalBalance))
            {
                var horBalanceTemp = aData as HorizontalBalance;
                horBalanceTemp.Name = "Calculation Area";
                horizontalBalance = horBalanceTemp;
                DataEventPublisher.Create(horBalanceTemp);
            }
            else if (aData.GetType() == typeof(SlipCircle))
            {
                var newSlipCircle = aData as SlipCircle;
                // HandleDelete matches these names to tell the circle grid apart from the
                // Uplift-Van grids.
                newSlipCircle.SlipCircleGrid.Name = "Calculation Grid";
                newSlipCircle.SlipCircleTangentLine.Name = "Calculation Tangent Lines";
                newSlipCircle.SlipCircleFixedPoint.Name = "Fixed Point";
                newSlipCircle.StabilityModel = this;
                newSlipCircle.Name = "Calculation Grid";
                DataEventPublisher.Create(newSlipCircle);
                // The previous circle is disposed before the new one takes its place.
                slipCircle.Dispose();
                slipCircle = newSlipCircle;
            }
            else if (aData.GetType() != typeof(SlipCircleTangentLine) && aData.GetType() == typeof(SlipPlaneUpliftVan))
            {
                var slipPlaneUpliftVanTemp = aData as SlipPlaneUpliftVan;
                // HandleDelete matches "Calculation grid - Left" and "Calculation grid - Right" by
                // name.
                slipPlaneUpliftVanTemp.SlipPlaneLeftGrid.Name = "Calculation grid - Left";
                slipPlaneUpliftVanTemp.SlipPlaneRightGrid.Name = "Calculation grid - Right";
                slipPlaneUpliftVanTemp.SlipPlaneTangentLine.Name = "Calculation Tangent Lines";
                slipPlaneUpliftVanTemp.Name = "SlipPlane Uplift Van";
                DataEventPublisher.Create(slipPlaneUpliftVanTemp);

                // The old Uplift-Van set-up is disposed, and the new one gets this model as owner.
                slipPlaneUpliftVan.Dispose();
                slipPlaneUpliftVan = slipPlaneUpliftVanTemp;
                slipPlaneUpliftVan.StabilityModel = this;
            }
            return aData;
        }

        public object[] GetModelObjects()
        {
            // Single model objects in a fixed order; an entry is null where the model has no such
            // object.
            return new object[] { horizontalBalance, slipCircle, slipPlaneUpliftVan, treeOnSlope, ReferenceLevelLine };
        }

        public System.Collections.IEnumerable[] GetModelLists()
        {
            // The profile's layers, the forbidden lines and the geotextiles, in that order.
            return new System.Collections.IEnumerable[] { soilProfile.Surfaces, forbiddenLinesList, Geotextiles };
        }

        /// <summary>
        /// Removes the shared geometry object that has a reference to the same name and Geometry data.
        /// </summary>
        /// <param name="geometryObject"></param>
        /// <param name="aValidate"> The validate.</param>
        /// <returns></returns>
        public bool Remove(IGeometryObject geometryObject, bool aValidate)
        {
            // Each helper claims the object only when it is of its kind, so the first match wins.
            // aValidate reaches only the slip-plane removal, which passes it on for each point it
            // removes from the geometry. An object of no listed kind gives false.
            if (geometryObject == null) return false;
            if (RemoveSoilSurface(geometryObject)) return true;
            if (RemoveLineLoad(geometryObject)) return true;
            if (RemoveNail(geometryObject)) return true;
            if (RemoveTreeOnSlope(geometryObject)) return true;
            if (RemoveUniformLoad(geometryObject)) return true;
            if (RemoveSlipPlaneCurve(geometryObject, aValidate)) return true;
            var geotextile = geometryObject as Geotextile;
            if (geotextile != null)
            {
                Geotextiles.RemoveAndNotify(geotextile);
                return true;
            }
            var forbiddenLines = geometryObject as ForbiddenLines;
            if (forbiddenLines != null)
            {
                ForbiddenLinesList.RemoveAndNotify(forbiddenLines);
                return true;
            }
            if (RemoveReferenceLevelLine(geometryObject)) return true;
            if (RemoveSlipCircle(geometryObject)) return true;
            if (RemoveHorizontalBalance(geometryObject)) return true;
            if (RemoveSlipPlaneUpliftVan(geometryObject)) return true;
            
            return false;
        }

        /// <summary>
        /// Removes the geometry objects on the list that has a reference to the same name and Geometry data.
        /// </summary>
        /// <param name="aList">a list of objects.</param>
        /// <param name="aValidate"></param>
        /// <returns></returns>
        public bool Remove(List<IGeometryObject> aList, bool aValidate)
        {
            bool succeed = false;
            foreach (IGeometryObject geometryObject in aList)
            {
                // Every object is removed, but only the result for the last one is returned; an
                // empty list returns false.
                succeed = Remove(geometryObject, aValidate);
            }
            return succeed;
        }
        private void DoRemove(Action action)
        {
            // Wraps a removal in a model-level BeforeChange/AfterChange pair, so listeners see it
            // as one change of this model.
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            DataEventPublisher.BeforeChange(this);
            action();
            DataEventPublisher.AfterChange(this);
        }

        private void DoRemoveItemFromCollection(object item, System.Collections.IEnumerable collection)
        {
            DoRemoveItemFromCollection(item, collection, null);
        }

        private void DoRemoveItemFromCollection(object item, System.Collections.IEnumerable collection, Action action)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            // The collection's BeforeChange comes before the model's. Inside, the optional action
            // runs first. The item is then removed, but only if the collection is an IList, and
            // its deletion and the list change are published.
            DataEventPublisher.BeforeChange(collection);
            DoRemove(() =>
                     {
                         if (action != null)
                         {
                             action();
                         }
                         if (collection is System.Collections.IList)
                         {
                             ((System.Collections.IList) collection).Remove(item);
                             DataEventPublisher.Delete(item);
                             DataEventPublisher.DataListModified(collection);
                         }
                     });
        }

        private static bool CanRemoveItem(object item, IEnumerable<object> collection)
        {
            // A missing collection is an error. A null item, as produced by a failed as-cast,
            // simply means the item cannot be removed.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (item == null)
            {
                return false;
            }
            return collection.Contains(item);
        }

        private bool RemoveSlipPlaneUpliftVan(IGeometryObject geometryObject)
        {
            // Matches the set-up itself or either of its grids. The set-up is kept, its grids and
            // tangent line are replaced with new empty ones, and the new tangent line gets this
            // model as owner.
            var slipPlaneUpVan = geometryObject as SlipPlaneUpliftVan;
            if (SlipPlaneUpliftVan != null)
            {
                if ((geometryObject == SlipPlaneUpliftVan.SlipPlaneLeftGrid) ||
                    (geometryObject == SlipPlaneUpliftVan.SlipPlaneRightGrid))
                {
                    slipPlaneUpVan = SlipPlaneUpliftVan;
                }
            }

            if (slipPlaneUpVan != null)
            {
                slipPlaneUpVan.SlipPlaneLeftGrid = new SlipCircleGrid();
                slipPlaneUpVan.SlipPlaneRightGrid = new SlipCircleGrid();
                slipPlaneUpVan.SlipPlaneTangentLine = new SlipCircleTangentLine();
                slipPlaneUpVan.SlipPlaneTangentLine.StabilityModel = this;

                return true;
            }
            return false;
        }

        private bool RemoveHorizontalBalance(IGeometryObject geometryObject)
        {
            var horizontalBalanceR = geometryObject as HorizontalBalance;
            if (horizontalBalanceR != null)
            {
                // Whatever calculation area is passed, the model's current one is published as
                // deleted and dropped. HorizontalBalance then reads null, and the next
                // CreateHorizontalBalance makes a new area.
                DoRemove(() =>
                    {
                        DataEventPublisher.Delete(horizontalBalance);
                        horizontalBalance = null;
                    });
                return true;
            }
            return false;
        }

        private bool RemoveSlipCircle(IGeometryObject geometryObject)
        {
            var slipCircleCur = geometryObject as SlipCircle;
            if (slipCircleCur != null)
            {
                // Grid, tangent line and fixed point are published as deleted before the circle
                // itself. The field becomes null, so the next CreateSlipCircle takes its null
                // branch.
                DoRemove(() =>
                    {
                        DataEventPublisher.Delete(slipCircle.SlipCircleGrid);
                        DataEventPublisher.Delete(slipCircle.SlipCircleTangentLine);
                        DataEventPublisher.Delete(slipCircle.SlipCircleFixedPoint);
                        DataEventPublisher.Delete(slipCircle);
                        slipCircle = null;
                    });
                return true;
            }
            return false;
        }

        private bool RemoveReferenceLevelLine(IGeometryObject geometryObject)
        {
            var referenceLine = geometryObject as ReferenceLevelLine;
            if (referenceLine != null)
            {
                DoRemove(() =>
                    {
                        // The line's points are removed from the geometry before the line is
                        // published as deleted. Clearing the field lets CreateReferenceLevelLine
                        // make a new line.
                        for (int i = 0; i < referenceLine.Points.Count; i++)
                        {
                            GeometryData.Remove(referenceLine.Points[i], false);
                        }
                        DataEventPublisher.Delete(referenceLine);
                        referenceLevelLine = null;
                    });
                return true;
            }
            return false;
        }

        private bool RemoveSlipPlaneCurve(IGeometryObject geometryObject, bool aValidate)
        {
            var slidingCurveR = geometryObject as SlipPlane;
            // Only a plane still in the list is removed. Its points leave the geometry, with
            // aValidate passed on for each point.
            if ((slidingCurveR != null) && (SlipPlanes.Contains(slidingCurveR)))
            {
                DoRemove(() =>
                {
                    for (int i = 0; i < slidingCurveR.Points.Count; i++)
                    {
                        GeometryData.Remove(slidingCurveR.Points[i], aValidate);
                    }

                    // The geometry name number should be removed given current picnum and the amount of removed geometry objects
                    curveDescriptionCounter--;

                    slipPlaneList.Remove(slidingCurveR);
                    DataEventPublisher.Delete(slidingCurveR);
                    DataEventPublisher.DataListModified(slipPlaneList);
                    if (slipPlaneList.Count != 0)
                    {
                        SlipPlanes[0].Name = "Slip Plane " + curveDescriptionCounter;
                    }
                });
                return true;
            }
            return false;
        }

        private bool RemoveUniformLoad(IGeometryObject geometryObject)
        {
            var uniformLoadR = geometryObject as UniformLoad;
            // Only a load still in the list is removed, through the shared collection-removal
            // helper.
            if ((uniformLoadR != null) && (uniformLoadsData.Contains(uniformLoadR)))
            {
                DoRemoveItemFromCollection(uniformLoadR, uniformLoadsData);
                return true;
            }
            return false;
        }

        private bool RemoveTreeOnSlope(IGeometryObject geometryObject)
        {
            if ((geometryObject is TreeOnSlope) && (treeOnSlope != null))
            {
                // The tree is kept: its wind force goes to 0, which IsTreeOnSlopeVisible reads as
                // removed, and the change is published.
                DoRemove(() =>
                    {
                        treeOnSlope.WindForce = 0;
                        DataEventPublisher.Changed(treeOnSlope);
                    });
                return true;
            }
            return false;
        }

        private bool RemoveLineLoad(IGeometryObject geometryObject)
        {
            var lineLoadR = geometryObject as LineLoad;
            // A null from the cast, or a load not in the list, leaves the list untouched and
            // returns false.
            if (CanRemoveItem(lineLoadR, lineLoads))
            {
                DoRemoveItemFromCollection(lineLoadR, lineLoads);
                return true;
            }
            return false;
        }

        private bool RemoveNail(IGeometryObject geometryObject)
        {
            var nailR = geometryObject as Nail;
            if (CanRemoveItem(nailR, nails))
            {
                DoRemoveItemFromCollection(nailR, nails);
                return true;
            }
            return false;
        }

        private bool RemoveSoilSurface(IGeometryObject geometryObject)
        {
            var soilSurfR = geometryObject as SoilLayer2D;
            // Goes through the profile's surface list, whose DataListModified reaches the list
            // handler and marks the consolidation matrix dirty.
            if (CanRemoveItem(soilSurfR, soilProfile.Surfaces))
            {
                DoRemoveItemFromCollection(soilSurfR, soilProfile.Surfaces);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the IGeometry objects of all remaining created data objects 
        /// from the geometrylist to correctly recreate geometry data.
        /// Sets the correct model elements to the Soil surfaces in the list.
        /// </summary>
        /// <param name="geometryList">
        /// The remaining alive geometry objects.
        /// </param>
        /// <param name="identifierObject">
        /// The object that is identifying the user.
        /// </param>
        /// <returns>
        /// True if any object is created otherwise false.
        /// </returns>
        public bool CreateGeometryObject(List<IGeometryObject> geometryList, IGeometryObject identifierObject)
        {
            bool returnValue = false;
            for (int i = 0; i < geometryList.Count; i++)
            {
                // Each geometry surface gets a layer. CreateSoilSurface returns the existing layer
                // for a surface bounded by the same curves, so repeated calls add nothing. Returns
                // true when the list held any surface.
                if (geometryList[i] is GeometrySurface)
                {
                    CreateSoilSurface((GeometrySurface)geometryList[i]);
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Creates the object of the kind (a <see cref="StabilityType"/>) that the user clicked in the
        /// geometry editor: one point places it, two give its start and end, a line of points its
        /// shape. True when the kind is one of the model's.
        /// </summary>
        public bool CreateGeometryObject(object insertType, List<Point3D> points)
        {
            if (!(insertType is StabilityType) || points.Count == 0)
            {
                return false;
            }
            // Single-point kinds use the first point, forbidden lines and geotextiles use the
            // first and last, and uniform loads, slip planes and reference lines take the whole
            // list.
            Point3D first = points[0];
            Point3D last = points[points.Count - 1];
            switch ((StabilityType)insertType)
            {
                case StabilityType.LineLoad:
                    CreateLineLoad(first, true);
                    break;
                case StabilityType.Nail:
                    CreateNail(first, true);
                    break;
                case StabilityType.UniformLoad:
                    CreateUniformLoad(points);
                    break;
                case StabilityType.CalculationArea:
                    CreateHorizontalBalance(first);
                    break;
                case StabilityType.SlipPlane:
                    // Editor points are copied into new GeometryPoints, keeping X, Y and Z.
                    CreateSlipPlane(points.ConvertAll(p => new GeometryPoint(p.X, p.Y, p.Z)), true);
                    break;
                case StabilityType.ReferenceLevel:
                    CreateReferenceLevelLine(points);
                    break;
                case StabilityType.TreeOnSlope:
                    CreateTreeOnSlope(first);
                    break;
                case StabilityType.CalculationGrid:
                    CreateSlipCircle(first);
                    break;
                case StabilityType.UpliftVanCalculationGrid:
                    CreateUpliftVanSlipPlane(first);
                    break;
                case StabilityType.FixedPoint:
                    CreateSlipCircleFixedPoint(first);
                    break;
                case StabilityType.ForbiddenLine:
                    CreateForbiddenLines(first, last);
                    break;
                case StabilityType.Geotextile:
                    CreateGeotextile(first, last);
                    break;
            }
            // A StabilityType without a case here still returns true.
            return true;
        }

        /// <summary>
        /// Deletes what the user deleted in the geometry editor: points of slip planes through
        /// HandleDelete, points and curves of the geometry through the geometry, the model's objects
        /// through Remove. True when any was deleted.
        /// </summary>
        public bool DeleteGeometryObjects(List<object> dataObjects)
        {
            // Only IGeometryObject entries reach HandleDelete and Remove; the geometry receives
            // the full list.
            List<IGeometryObject> deleted = dataObjects.OfType<IGeometryObject>().ToList();
            bool handled = HandleDelete(deleted);
            // Each call sits on the left of ||, so it runs even when handled is already true.
            handled = GeometryData.DeleteGeometryObjects(dataObjects) || handled;
            return Remove(deleted, true) || handled;
        }

        /// <summary>
        /// A tree on the slope counts as shown while it has a wind force; removing it only sets that
        /// to 0.
        /// </summary>
        public bool IsTreeOnSlopeVisible()
        {
            return TreeOnSlope != null && TreeOnSlope.WindForce > 0;
        }

        /// <summary>
        /// Geotextiles show when the model has them, nails and their bond stress curves when it
        /// has nails, the calculation area for the horizontal balance option; all else shows.
        /// </summary>
        public bool IsVisible(string property)
        {
            // The visibility switches that UpdateStochasts consults for owners implementing
            // IVisibleEnabled; any property not named here is visible.
            switch (property)
            {
                case "Geotextiles":
                    return HasGeotextile;
                case "Nails":
                case "BondStressCurves":
                    return HasNails;
                case "HorizontalBalance":
                    return ModelOption == ModelOptions.HorizontalBalance;
            }
            return true;
        }

        public bool IsEnabled(string property)
        {
            // Every property is enabled.
            return true;
        }

        /// <summary>
        /// Deletes a list of geometrylistener objects no longer available in GeometryData.
        /// </summary>
        /// <param name="aGeometryList">
        /// List of remaining geometrydata.
        /// </param>
        public void DeleteGeometryListenerObjects(List<IGeometryObject> aGeometryList)
        {
            // With no surface left in the geometry, every slip plane is handed to HandleDelete as
            // one list.
            if (GeometryData.Surfaces.Count == 0)
            {
                // HandleDelete is used instead of remove to keep geometry points that are used in slipplanes.
                var slideplaneList = new List<IGeometryObject>();
                // The planes are copied into a separate list, because HandleDelete removes planes
                // from SlipPlanes while it works through them.
                for (int i = 0; i < SlipPlanes.Count; i++)
                {
                    slideplaneList.Add(SlipPlanes[i]);
                }
                HandleDelete(slideplaneList);
            }

            // handle soilsurface deletions.
            var removedObjects = new List<IGeometryObject>();
            // Layers are collected first and removed afterwards, since removing inside the loop
            // would change the list being enumerated. A layer is removed when its geometric object
            // appears in aGeometryList.
            foreach (SoilLayer2D surface in soilProfile.Surfaces)
            {
                foreach (IGeometryObject obj in aGeometryList)
                {
                    if (obj == surface.GeometricObject)
                    {
                        removedObjects.Add(surface);
                    }
                }
            }

            if (removedObjects.Count > 0)
            {
                Remove(removedObjects, false);
            }
        }

        /// <summary>
        /// Updates the necessary GeometryObjects when something has been changed in the GeometryData.
        /// </summary>
        /// <param name="aSender">
        ///  aSender makes it clear which object needs to be updated.
        /// </param>
        public void UpdateGeometryObject(object aSender)
        {
            if (aSender.GetType() == typeof(GeometryPoint))
            {
                // Is only applicable on forbidden lines that have not yet been updated when created a new surface.
                foreach (ForbiddenLines forbLine in forbiddenLinesList)
                {
                    var sender = aSender as GeometryPoint;
                    if (sender == forbLine.StartPoint)
                    {
                        // Assigning the point again runs the forbidden line's setter for the
                        // changed point.
                        forbLine.StartPoint = sender;
                    }
                    else if (sender == forbLine.EndPoint)
                    {
                        forbLine.EndPoint = sender;
                    }
                }
            }
            // Every change, not only point moves, then goes through UpdateTopPoints, which filters
            // by type.
            UpdateTopPoints(aSender);
        }

        /// <summary>
        /// Called when a geometry object is recreated. GeometryObjects have a counter from
        /// the time of creation, this is an expensive calculation for generating a valid counter.
        /// </summary>
        public void ReNumberObjects(Type objectType, ref long startIndex)
        {
        }

        /// <summary>
        /// Checks if the modification made to the geometry point is still valid.
        /// </summary>
        /// <param name="pointToBeValidated">The new geometry point.</param>
        /// <param name="property"> The property.</param>
        /// <returns>true if still valid.</returns>
        public bool IsGeometryPointValid(GeometryPoint pointToBeValidated, string property)
        {
            // Delegates to the validator, which judges the point against the model's current
            // objects.
            return validator.IsGeometryPointValid(pointToBeValidated, property);
        }

        /// <summary>
        /// Reassigns the model objects to of the removed geometry object.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="reassignmentObject"></param>
        public void ReassignModelObjects(IGeometryObject sender, IGeometryObject reassignmentObject)
        {
            // The layer for the replacement surface, new or already existing, takes the soil of
            // the layer that sits on the removed surface. A sender that is not a GeometrySurface
            // makes the cast throw.
            SoilLayer2D oldLayer = CreateSoilSurface(reassignmentObject as GeometrySurface);
            foreach (SoilLayer2D surf in SoilProfile.Surfaces)
            {
                if (surf.GeometrySurface == (GeometrySurface)sender)
                {
                    oldLayer.Soil = surf.Soil;
                    break;
                }
            }
        }

        /// <summary>
        /// Adds the added point on the graphicsView's sliding curve to this' active sliding curve.
        /// </summary>
        /// <param name="addedPoint">The added point</param>
        /// <param name="hilightedObject">The hilighted sliding object</param>
        /// <returns>
        /// True if the point could be added to the active sliding curve.
        /// </returns>
        public bool AddPoint(GeometryPoint addedPoint, IGeometryObject hilightedObject)
        {
            // Only slip planes accept added points. GetPointInsertIndex snaps the point onto the
            // segment it touches and gives the position to insert it at.
            if ((hilightedObject is SlipPlane) && (addedPoint != null))
            {
                var curve = hilightedObject as SlipPlane;
                IList<GeometryPoint> listOfPoints = curve.Points;
                int index = GetPointInsertIndex(listOfPoints, addedPoint);
                curve.AddOrRemoveListObject(addedPoint, true, index);
                return true;
            }
            return false;
        }

        public void CreatingGeometryObject(ref object TopPoint, bool aIs2dPoint, bool aIsNearestToppoint)
        {
        }
        /// <summary>
        /// Renumbers geometryitems correctly when calculation is started.
        /// </summary>
        public void RenumberGeometryObjects()
        {
            // Renumbering restarts slip planes and forbidden lines at 1. Line loads, nails and
            // uniform loads continue from their current counters. The slip-plane counter holds the
            // last number used, so it steps back from the next free one.
            curveDescriptionCounter = 1;
            GeometryData.RenumberGeometryItems(slipPlaneList.ConvertAll(item => (IGeometryObject)item), "Slip plane", ref curveDescriptionCounter, false);
            curveDescriptionCounter--;
            forbiddenLineCounter = 1;
            GeometryData.RenumberGeometryItems(forbiddenLinesList.ConvertAll(item => (IGeometryObject)item), "Forbidden line", ref forbiddenLineCounter, false);
            GeometryData.RenumberGeometryItems(lineLoads.ConvertAll(item => (IGeometryObject)item), "Line load", ref lineLoadDescriptionCounter, false);
            GeometryData.RenumberGeometryItems(nails.ConvertAll(item => (IGeometryObject)item), "Nail", ref nailDescriptionCounter, false);
            GeometryData.RenumberGeometryItems(uniformLoadsData.ConvertAll(item => (IGeometryObject)item), "Uniform load", ref uniformLoadDescriptionCounter, false);
        }

        private void StartObserveChange()
        {
            // Opens an undo step and then a model change. EndObserveChange closes them in reverse
            // order, so the two calls must always be paired.
            UndoRedoManager.Instance.BeginAction();
            DataEventPublisher.BeforeChange(this);
        }

        private void EndObserveChange()
        {
            DataEventPublisher.AfterChange(this);
            UndoRedoManager.Instance.EndAction();
        }

        private void CreateForbiddenLines(Point3D start, Point3D end)
        {
            StartObserveChange();
            // The editor's points are copied into new geometry points for the line's two ends.
            var forbLine = new ForbiddenLines
                               {
                                   StartPoint = new GeometryPoint {X = start.X, Y = start.Y, Z = start.Z},
                                   EndPoint = new GeometryPoint {X = end.X, Y = end.Y, Z = end.Z}
                               };
            // A unique name is chosen against the existing lines before the line is added and
            // announced.
            UniqueNameProvider.ProvideUniqueName(ForbiddenLinesList, forbLine);
            ForbiddenLinesList.AddAndNotify(forbLine);
            EndObserveChange();
        }

        private void CreateGeotextile(Point3D start, Point3D end)
        {
            StartObserveChange();
            // Built like a forbidden line: both ends are copied, a unique name is taken from the
            // existing geotextiles, and it is added as one undo step.
            var geotextile = new Geotextile
                                 {
                                     StartPoint = new GeometryPoint
                                                      {
                                                          X = start.X,
                                                          Y = start.Y,
                                                          Z = start.Z
                                                      },
                                     EndPoint = new GeometryPoint
                                                    {
                                                        X = end.X,
                                                        Y = end.Y,
                                                        Z = end.Z
                                                    }
                                 };
            UniqueNameProvider.ProvideUniqueName(Geotextiles, geotextile);
            Geotextiles.AddAndNotify(geotextile);
            EndObserveChange();
        }


        public void UpdateAutomaticDefinitions()
        {
            // Surface-line checks apply only when an automatic feature needs them. Characteristic
            // points must be in ascending X when grids, Spencer planes or the waternet are
            // generated, and in the expected shape for Spencer planes or the waternet.
            bool valid = !RequiresRightOrder() || Quarovan.Geotechnics.Validation.SurfaceLine2Validator.AreAllCharacteristicPointsXCoordinatesAscending(SurfaceLine2);
            if (valid)
            {
                if (RequiresRightShape() && !Quarovan.Geotechnics.Validation.SurfaceLine2Validator.AreAllCharacteristicPointsInCorrectShape(SurfaceLine2))
                {
                    valid = false;
                }
            }
            if (valid)
            {
                // A missing aquifer layer also clears every slip plane.
                if (RequiresAquifer() && !SoilProfile.Surfaces.Any(p => p.IsAquifer))
                {
                    valid = false;
                    SlipPlanes.Clear();
                    DataEventPublisher.DataListModified(SlipPlanes);
                }
            }
            // With all checks passed, each enabled generator runs in turn: Spencer slip planes,
            // the automatic circle grid, then zones.
            if (valid && AutoGenerateGeneticSpencer && ModelOption == ModelOptions.Spencer)
            {
                rtoCalculationgrid.GenerateSpencerSlipPlanes(this);
            }
            if (valid && SlipCircle.Auto)
            {
                // With no layers at all the method ends here, skipping zones and the waternet.
                if (!SoilProfile.Surfaces.Any())
                {
                    return;
                }
                rtoCalculationgrid.CreateGrid(this);
            }
            if (valid && SlipPlaneConstraints.CreateZones)
            {
                rtoCalculationgrid.CreateZone(this);
            }

            // The guard stops a waternet update from starting again through the change events it
            // raises itself; finally clears the guard even when the update throws.
            if (location.WaternetCreationMode == WaternetCreationMode.CreateWaternet && !updatingWaternet)
            {
                if (valid && waternetCreator.CanGenerateWaternet(location))
                {
                    updatingWaternet = true;
                    try
                    {
                        waternetCreator.UpdateWaternet(GeotechnicsData.CurrentWaternet, location);
                    }
                    finally
                    {
                        updatingWaternet = false;
                    }
                }
                else
                {
                    // When the input is invalid or the creator cannot generate a waternet, the
                    // current waternet is cleared.
                    waternetCreator.ClearWaternet(GeotechnicsData.CurrentWaternet);
                }
            }
        }

        private void OnAfterChangePublisher(object sender, PublishEventArgs e)
        {
            // After any grid-like object changes, each of the three objects that is back at its
            // unset values is published as changed again, whichever of them sent the event.
            if (sender is SlipCircle || sender is HorizontalBalance ||
                    sender is SlipCircleFixedPoint || sender is SlipCircleTangentLine ||
                    sender is SlipPlaneUpliftVan)
            {
                if (IsSlipCircleDefaultValues())
                {
                    DataEventPublisher.Changed(SlipCircle); //To Hide points on screen in mapview  
                }
                if (IsCalculationAreaDefaultValues())
                {
                    DataEventPublisher.Changed(HorizontalBalance); //To Hide points on screen in mapview  
                }
                if (IsUpliftVanSlipPlaneDefaultValues())
                {
                    DataEventPublisher.Changed(SlipPlaneUpliftVan); //To Hide points on screen in mapview            
                }
            }
            else if (sender is Quarovan.Geotechnics.Soil)
            {
                // Only a change of the soil's Description renames layers. Each layer using the
                // soil becomes "Description N", with N its 1-based position: layers at positions 0
                // and 2 with soil "Clay" become "Clay 1" and "Clay 3".
                if (e.Objects != null && e.Objects.Length > 0 && e.Objects[0].ToString() == "Description")
                {
                    // Change SoilSurface name to soil description name
                    foreach (SoilLayer2D soilSurf in soilProfile.Surfaces)
                    {
                        if (soilSurf.Soil == sender)
                        {
                            soilSurf.Name = (sender as Quarovan.Geotechnics.Soil).Description + " " +
                                            (soilProfile.Surfaces.IndexOf(soilSurf) + 1);
                            DataEventPublisher.Changed(soilSurf.GeometrySurface, null);
                        }
                    }
                }

                // Update Stochasts
                UpdateStochasts(sender);
                // The stochast list is republished once this soil's entries are up to date.
                DataEventPublisher.DataListModified(Stochasts);
            }
            else if (sender is SoilLayer2D)
            {
                var surfaceLayer = (SoilLayer2D) sender;
                // A soil assigned to a layer of this profile is added to the soil model's list
                // when it is not there yet, so the soil list holds every soil the profile uses.
                if ((surfaceLayer.Soil != null) && (SoilProfile.Surfaces.Contains(surfaceLayer)) &&
                    (!SoilModel.Soils.Contains(surfaceLayer.Soil)))
                {
                    DataEventPublisher.BeforeChange(this.SoilModel.Soils);
                    SoilModel.Soils.Add(surfaceLayer.Soil);
                    DataEventPublisher.DataListModified(this.SoilModel.Soils, surfaceLayer.Soil);
                }
            }
        }

        private void OnPublisherChanged(object aSender, EventArgs aResult)
        {
            // Keeps the highest soil count seen; the value never decreases here.
            if (aSender is Quarovan.Geotechnics.Soil && SoilModel.Soils.Count > previousSoilCount)
            {
                previousSoilCount = SoilModel.Soils.Count;
            }
        }

        private void DataEventPublisher_OnDataListModified(object sender, PublishEventArgs e)
        {
            // Branches compare by reference, so only the model's own lists react. A changed soil
            // list rebuilds the stochasts, and a changed layer list marks the consolidation matrix
            // dirty.
            if (ReferenceEquals(sender, Soils))
            {
                UpdateStochasts();
                DataEventPublisher.DataListModified(Stochasts);
            }
            else if (SoilProfile != null && sender is IList<SoilLayer2D> && object.ReferenceEquals(sender, SoilProfile.Surfaces))
            {
                consolidationMatrixDirty = true;
                DataEventPublisher.AfterChange(this, "ConsolidationMatrix");
            }
            else if (sender is IList<GeometryPoint> && object.ReferenceEquals(sender, soilProfile.Geometry.Points))
            {
                // A change to the geometry's points refills the surface line from the geometry's
                // surface line.
                if (surfaceLine2 != null)
                {
                    surfaceLine2.Geometry.Points.Clear();
                    surfaceLine2.Geometry.Points.AddRange(GeometryData.SurfaceLine.Points);
                }
            }
            else if (sender is LocalizedGeometryPointString && sender == GeometryData.SurfaceLine)
            {
                // Changes to surfaceLine may also affect automatic definitions.
                Delayed.Invoke(UpdateAutomaticDefinitions);
            }
        }


        private bool RequiresAquifer()
        {
            // True when the circle grid is automatic, when Spencer planes are generated
            // automatically, or when the waternet is created. RequiresRightOrder uses the same
            // test.
            return SlipCircle.Auto || (AutoGenerateGeneticSpencer && ModelOption == ModelOptions.Spencer) || location.WaternetCreationMode == WaternetCreationMode.CreateWaternet;
        }

        private bool RequiresRightOrder()
        {
            return SlipCircle.Auto || (AutoGenerateGeneticSpencer && ModelOption == ModelOptions.Spencer) || location.WaternetCreationMode == WaternetCreationMode.CreateWaternet;
        }
        private bool RequiresRightShape()
        {
            // Shape matters only for automatic Spencer planes and for waternet creation, not for
            // the automatic circle grid.
            return AutoGenerateGeneticSpencer && ModelOption == ModelOptions.Spencer || location.WaternetCreationMode == WaternetCreationMode.CreateWaternet;
        }
    }
}
