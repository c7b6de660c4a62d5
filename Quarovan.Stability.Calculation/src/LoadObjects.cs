/*
 * Copies an MStabProject model, read through the surrounding MStab and Geotechnics types, into a
 * TInterfaceData record for the stability calculation. Seven public Load methods each reject a
 * null project and then run private helpers in a fixed order; most helpers validate their part of
 * the project and fill arrays or Get/Set sections of the record. Some helpers depend on earlier
 * ones: the tree-on-slope loads read the surface line built in LoadGeometry, and the soil list
 * points into the stress tables built just before it. Layer material numbers index
 * SoilModel.Soils, which LoadSoil copies in the same order. A few steps also write back into the
 * project: its geotextile flag and its current waternet.
 */
using System.Linq;
using System.Collections.Generic;

using Quarovan.Standard.Extensions;

using Quarovan.MStab;
using Quarovan.MStab.IO.Classic;
using Quarovan.WTIStability;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Stability.Calculation.Inner;
using Quarovan.Geotechnics.GeotechnicalGeometry;

namespace Quarovan.Stability.Calculation {
    /// <summary>
    /// Keeps no state of its own. Every method works only through the project and the
    /// TInterfaceData passed in, so callers control the order of the Load calls.
    /// </summary>
    public static class LoadObjects {
        /// <summary>
        /// Entry point for calculation options and model data. It throws CalculationsException on a
        /// null project and then fills both sections in one pass.
        /// </summary>
        public static void LoadCalculations(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject == null) {
                throw new CalculationsException("Empty aMStabProject");
            }
            Calculations(aMStabProject, ref aStabilityObjects);
        }

        /// <summary>
        /// Checks Stability, SoilModel, its ModelFactor and Geotechnics before any field is
        /// touched, so a missing part throws before the interface record has been half updated.
        /// </summary>
        private static void Calculations(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Stability == null) {
                throw new CalculationsException("Empty Stability object in Calculations");
            }
            if (aMStabProject.SoilModel == null) {
                throw new CalculationsException("Empty SoilModel object in Calculations");
            }
            if (aMStabProject.SoilModel.ModelFactor == null) {
                throw new CalculationsException("Empty ModelFactor object in Calculations");
            }
            if (aMStabProject.Geotechnics == null) {
                throw new CalculationsException("Empty Waternet object in Calculations");
            }
		    StabilityModel lStability = aMStabProject.Stability;
    // Follows a read, change, write-back pattern: the current options come from
    // GetCalculationOptions, selected fields are overwritten, and the whole set is stored again
    // with SetCalculationOptions. Fields not assigned here keep their previous values.
    TCalculationOptions lCalculationOptions = aStabilityObjects.GetCalculationOptions();
    lCalculationOptions.UseEndBearing = lStability.IsEndSectionFrictionUsed;
    lCalculationOptions.StartValueSafetyFactor = lStability.StartValueSafetyFactor;
    // The section length comes from the soil model's ModelFactor, not from the Stability object
    // like the other options, which is why ModelFactor is null-checked above.
    lCalculationOptions.SectionLength = aMStabProject.SoilModel.ModelFactor.SectionalLength;
    lCalculationOptions.StriveSlice = lStability.RequestedNumberOfSlices;
    lCalculationOptions.IsGridMoved = lStability.MoveGrid;
    lCalculationOptions.SlipPlaneMinDepth = lStability.SlipPlaneConstraints.SlipPlaneMinDepth;
    lCalculationOptions.SlipplaneMinLength = lStability.SlipPlaneConstraints.SlipPlaneMinLength;
    lCalculationOptions.NumberOfAutogridMoves = lStability.NumberOfGridMoves;
    // The genetic algorithm flag is true only for the Genetic search algorithm. Every
    // other search algorithm sends false.
    lCalculationOptions.GeneticAlgorithm = lStability.SearchAlgorithm == SearchAlgorithm.Genetic;
    lCalculationOptions.ProbabilisticCalculationType = lStability.ProbabilisticCalculationType;
    aStabilityObjects.SetCalculationOptions(lCalculationOptions);
            // Genetic algorithm settings are assigned straight onto the record, separately from
            // the options set a line earlier.
            aStabilityObjects.GeneticAlgorithmOptions = lStability.GeneticAlgorithmOptions;


    // Same read, change, write-back pattern as the options, here for TModelData, finished by
    // SetModelData at the end of the method.
    TModelData lModelData = aStabilityObjects.GetModelData();
    // True only for Measurement.Metric; any other measurement setting stores false.
    lModelData.HasGlobalMeasurements = lStability.Measurement == Measurement.Metric;
    lModelData.HasZonePlot = lStability.HasZonePlot;
    lModelData.CalcType = lStability.ModelOption;
    // Set to ctUndefined before the switch so that a shear strength model matching none of the six
    // cases ends up undefined instead of keeping the previous value.
    lModelData.DefaultStrength = TMatStrengthTypeSet.ctUndefined;
    // Maps each project shear strength model to its interface counterpart, e.g.
    // IncreaseOfCuWithDepth becomes ctCuConstant and IncreaseOfCuWithDepthIn3Lines becomes ctCu.
    switch (lStability.DefaultShearStrengthModel) {
        case ShearStrengthModel.CPhiSoil: lModelData.DefaultStrength = TMatStrengthTypeSet.ctCPhiSoil; break;
        case ShearStrengthModel.IncreaseOfCuWithDepth: lModelData.DefaultStrength = TMatStrengthTypeSet.ctCuConstant; break;
        case ShearStrengthModel.IncreaseOfCuWithDepthIn3LinesRelative: lModelData.DefaultStrength = TMatStrengthTypeSet.ctCuRelative; break;
        case ShearStrengthModel.IncreaseOfCuWithDepthIn3Lines: lModelData.DefaultStrength = TMatStrengthTypeSet.ctCu; break;
        case ShearStrengthModel.StressState: lModelData.DefaultStrength = TMatStrengthTypeSet.ctStressState; break;
        case ShearStrengthModel.Uplift: lModelData.DefaultStrength = TMatStrengthTypeSet.ctUplift; break;
    }
    lModelData.IsProbabilistic = lStability.IsReliability;
    // True only when the Uplift-Van active side is Left. This reads SlipPlaneUpliftVan for every
    // model option, not only for Uplift-Van models.
    lModelData.LeftSideIsActive = lStability.SlipPlaneUpliftVan.ActiveSide == ActiveSideType.Left;
    // Input values depend on reliability mode. Non-probabilistic runs get pvNone. Probabilistic
    // runs map Stohastic to pvDeviation and DesignvalueMethod to pvDesignValue, and any other
    // option leaves the value that GetModelData returned.
    if (lModelData.IsProbabilistic) {
      switch (lStability.DefaultInputModeAnalysisOption) {
        case ReliabilityAnalysisOption.Stohastic: lModelData.DefaultInputValues = TProbInputValuesSet.pvDeviation; break;
        case ReliabilityAnalysisOption.DesignvalueMethod: lModelData.DefaultInputValues = TProbInputValuesSet.pvDesignValue; break;
      }
    } else {
      lModelData.DefaultInputValues = TProbInputValuesSet.pvNone;
    }
    aStabilityObjects.SetModelData(lModelData);
    }

        /// <summary>
        /// Loads forbidden lines, then slip plane search data, then safety zones. Null inner parts
        /// throw DefinitionException, while a null project throws GeometryException.
        /// </summary>
        public static void LoadDefinitions(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject == null) {
                throw new GeometryException("Empty aMStabProject");
            }
            ForbiddenLines(aMStabProject, ref aStabilityObjects);
            CenterPointData(aMStabProject, ref aStabilityObjects);
            ZoneAreas(aMStabProject, ref aStabilityObjects);
        }

        /// <summary>
        /// Converts each forbidden line of the project into a TForbiddenLine with its name and two
        /// points. A null list throws, and an empty list produces an empty array.
        /// </summary>
        private static void ForbiddenLines(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
		
		if (aMStabProject.Stability == null) {
			throw new MStab.IO.Classic.DefinitionException("Empty Definition in ForbiddenLines");
		}
		if (aMStabProject.Stability.ForbiddenLinesList == null) {
			throw new MStab.IO.Classic.DefinitionException("Empty ForbiddenLines in Definition in ForbiddenLines");
		}
		
	// The array is replaced, not appended to, so earlier forbidden lines on the record are
	// dropped.
	aStabilityObjects.ForbiddenLines = new TForbiddenLine[(aMStabProject.Stability.ForbiddenLinesList.Count)];
		
	for (int lLineNumber = 0; lLineNumber < aMStabProject.Stability.ForbiddenLinesList.Count; lLineNumber++) {
		aStabilityObjects.ForbiddenLines[lLineNumber] = new TForbiddenLine();

		aStabilityObjects.ForbiddenLines[lLineNumber].ForbiddenLineName = aMStabProject.Stability.ForbiddenLinesList[lLineNumber].Name;
				
		// Start point is added before end point, and only X and Z are passed, so each line is a
		// two-point segment in the vertical cross-section.
		aStabilityObjects.ForbiddenLines[lLineNumber].Addpoint(	aMStabProject.Stability.ForbiddenLinesList[lLineNumber].StartPoint.X,
													aMStabProject.Stability.ForbiddenLinesList[lLineNumber].StartPoint.Z);
				
		aStabilityObjects.ForbiddenLines[lLineNumber].Addpoint(	aMStabProject.Stability.ForbiddenLinesList[lLineNumber].EndPoint.X,
													aMStabProject.Stability.ForbiddenLinesList[lLineNumber].EndPoint.Z);
	}	

	}

        /// <summary>
        /// Dispatches on ModelOption to fill the search data for that calculation model. A null
        /// SlipCircle returns at once, which also skips the horizontal balance, Spencer and
        /// Uplift-Van branches below. Model options not named in any branch write nothing.
        /// </summary>
        private static void CenterPointData(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Stability == null) {
                throw new MStab.IO.Classic.DefinitionException("Empty Stability in CenterPointData");
            }
            SlipCircle centerpt = aMStabProject.Stability.SlipCircle;
            if (centerpt == null) {
                return;
            }
            TSlipCircleData adef = aStabilityObjects.GetSlipCircleData();
            // Bishop, Fellenius and BaseSurface share the circle setup: fixed point, tangent line
            // range and centre point grid, all stored through SetSlipCircleData.
            if (aMStabProject.Stability.ModelOption == ModelOptions.Bishop || aMStabProject.Stability.ModelOption == ModelOptions.Fellenius || aMStabProject.Stability.ModelOption == ModelOptions.BaseSurface) {
                adef.XFixed = centerpt.SlipCircleFixedPoint.XFixed;
                adef.Zfixed = centerpt.SlipCircleFixedPoint.ZFixed;
                adef.UseFixedpoint = centerpt.SlipCircleFixedPoint.UseFixedPoint;
                adef.TopTangentZ = centerpt.SlipCircleTangentLine.TangentLineZTop;
                adef.BottomTangentZ = centerpt.SlipCircleTangentLine.TangentLineZBottom;
                // The tangent line setting counts lines, while the record wants intervals between
                // them. For example, 5 tangent lines between TangentLineZTop and
                // TangentLineZBottom give 4 intervals.
                adef.TangentIntervalCount = centerpt.SlipCircleTangentLine.TangentLineNumber - 1;
                adef.XLeftCenterPoint = centerpt.SlipCircleGrid.GridXLeft;
                // XIntervalNumber and ZIntervalNumber are passed as they are, unlike the
                // Uplift-Van grids, which convert a point count by subtracting one.
                adef.XIntervalCount = centerpt.SlipCircleGrid.XIntervalNumber;
                adef.XRightCenterPoint = centerpt.SlipCircleGrid.GridXRight;
                adef.ZBottomCenterPoint = centerpt.SlipCircleGrid.GridZBottom;
                adef.ZIntervalCount = centerpt.SlipCircleGrid.ZIntervalNumber;
                adef.ZTopCenterPoint = centerpt.SlipCircleGrid.GridZTop;
                aStabilityObjects.SetSlipCircleData(adef);
            } else if (aMStabProject.Stability.ModelOption == ModelOptions.HorizontalBalance) {
                // HorizontalBalance does no Stability null check of its own; it relies on the
                // check at the start of this method.
                HorizontalBalance(aMStabProject, ref aStabilityObjects);
            } else if (aMStabProject.Stability.ModelOption == ModelOptions.Spencer) {
                SpencerSlidePlaneData(aMStabProject, ref aStabilityObjects);
            } else if (aMStabProject.Stability.ModelOption == ModelOptions.UpliftVan || aMStabProject.Stability.ModelOption == ModelOptions.UpliftVanParticle) {
                UpliftCenterPointData(aMStabProject, ref aStabilityObjects);
            }
        }

        /// <summary>
        /// Fills the Uplift-Van search data: tangent lines plus two centre point grids, the left
        /// one into the plain fields and the right one into the Passive fields. A null Stability or
        /// SlipPlaneUpliftVan throws.
        /// </summary>
        private static void UpliftCenterPointData(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Stability == null) {
                throw new MStab.IO.Classic.DefinitionException("Empty Definition in UpliftCenterPointData");
            }
            if (aMStabProject.Stability.SlipPlaneUpliftVan == null) {
                throw new MStab.IO.Classic.DefinitionException("Empty UpliftVan in Definition in UpliftCenterPointData");
            }

            TSlipCircleData slipplaneUpliftvan = aStabilityObjects.GetSlipCircleData();
            // Same conversion as for circles: 5 tangent lines become 4 intervals.
            slipplaneUpliftvan.TangentIntervalCount = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineNumber - 1;
            slipplaneUpliftvan.BottomTangentZ = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZBottom;
            slipplaneUpliftvan.TopTangentZ = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZTop;
            slipplaneUpliftvan.XLeftCenterPoint = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft;
            // Grid point counts become interval counts: GridXNumber 11 gives XIntervalCount 10.
            // The same minus one applies to every grid count in this method.
            slipplaneUpliftvan.XIntervalCount = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXNumber - 1;
            slipplaneUpliftvan.XRightCenterPoint = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXRight;
            slipplaneUpliftvan.ZBottomCenterPoint = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom;
            slipplaneUpliftvan.ZIntervalCount = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZNumber - 1;
            slipplaneUpliftvan.ZTopCenterPoint = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop;
            // The right grid goes into the fields suffixed Passive, so the left grid feeds the
            // plain fields and the right grid the passive ones.
            slipplaneUpliftvan.XLeftCenterPointPassive = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft;
            slipplaneUpliftvan.XIntervalCountPassive = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXNumber - 1;
            slipplaneUpliftvan.XRightCenterPointPassive = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight;
            slipplaneUpliftvan.ZBottomCenterPointPassive = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom;
            slipplaneUpliftvan.ZIntervalCountPassive = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZNumber - 1;
            slipplaneUpliftvan.ZTopCenterPointPassive = aMStabProject.Stability.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop;
            aStabilityObjects.SetSlipCircleData(slipplaneUpliftvan);

        }

        /// <summary>
        /// Copies up to two slip planes for the Spencer model. The first plane becomes the bottom
        /// line and the second the top line; any further planes are not read. A null SlipPlanes
        /// list throws, while an empty one leaves both lines as GetSpencerPlaneData returned them.
        /// </summary>
        private static void SpencerSlidePlaneData(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Stability == null) {
                throw new MStab.IO.Classic.DefinitionException("Empty Definition in SpencerSlidePlaneData");
            }
            if (aMStabProject.Stability.SlipPlanes == null) {
                throw new MStab.IO.Classic.DefinitionException("Empty DefinitionSlipPlanes in Definition in SpencerSlidePlaneData");
            }

            TSpencerPlaneData spencerPlaneData = aStabilityObjects.GetSpencerPlaneData();
            if (aMStabProject.Stability.SlipPlanes.Count > 0) {
                spencerPlaneData.NumberofIntervals = aMStabProject.Stability.SlipInterval;
                // The bottom line array is sized to the first plane's point count and filled point
                // by point with X and Z.
                spencerPlaneData.BottomLine = new TPoints[aMStabProject.Stability.SlipPlanes[0].Points.Count];
                for (int ii = 0; ii < aMStabProject.Stability.SlipPlanes[0].Points.Count; ii++) {
                    spencerPlaneData.BottomLine[ii].XCoor = aMStabProject.Stability.SlipPlanes[0].Points[ii].X;
                    spencerPlaneData.BottomLine[ii].ZCoor = aMStabProject.Stability.SlipPlanes[0].Points[ii].Z;
                }
            }
            // With only one slip plane the top line is not touched.
            if (aMStabProject.Stability.SlipPlanes.Count > 1) {
                spencerPlaneData.Topline = new TPoints[aMStabProject.Stability.SlipPlanes[1].Points.Count];
                for (int ii = 0; ii < aMStabProject.Stability.SlipPlanes[1].Points.Count; ii++) {
                    spencerPlaneData.Topline[ii].XCoor = aMStabProject.Stability.SlipPlanes[1].Points[ii].X;
                    spencerPlaneData.Topline[ii].ZCoor = aMStabProject.Stability.SlipPlanes[1].Points[ii].Z;
                }
            }
            spencerPlaneData.NumberofIntervals = aMStabProject.Stability.SlipInterval;
            aStabilityObjects.SetSpencerPlaneData(spencerPlaneData);
        }

        /// <summary>
        /// Copies the horizontal balance search area (X range, Z range and number of Z intervals).
        /// When the project has no HorizontalBalance object, nothing is stored and the record keeps
        /// its previous data.
        /// </summary>
        private static void HorizontalBalance(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            THorizontalbalanceData horizontalBalance = aStabilityObjects.GetHorizontalBalance();
            if (aMStabProject.Stability.HorizontalBalance == null) {
                return;
            }
            horizontalBalance.NumberOfIntervalOnZ = aMStabProject.Stability.HorizontalBalance.NZInterval;
            horizontalBalance.XCoormax = aMStabProject.Stability.HorizontalBalance.XRight;
            horizontalBalance.XCoorMin = aMStabProject.Stability.HorizontalBalance.XLeft;
            horizontalBalance.ZCoorTop = aMStabProject.Stability.HorizontalBalance.ZTop;
            horizontalBalance.ZCoorMin = aMStabProject.Stability.HorizontalBalance.ZBottom;
            aStabilityObjects.SetHorizontalBalance(horizontalBalance);
        }

        /// <summary>
        /// Builds a fresh TZoneData instead of reading the stored one, so every zone setting on the
        /// record is replaced by the project values. SafetyZoneAreas is dereferenced without a null
        /// check.
        /// </summary>
        private static void ZoneAreas(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            TZoneData zoneData = new TZoneData();
            zoneData.SafetyZone1a = aMStabProject.Stability.SafetyZoneAreas.SafetyZone1a;
            zoneData.SafetyZone1b = aMStabProject.Stability.SafetyZoneAreas.SafetyZone1b;
            zoneData.SafetyZone2a = aMStabProject.Stability.SafetyZoneAreas.SafetyZone2a;
            zoneData.SafetyZone2b = aMStabProject.Stability.SafetyZoneAreas.SafetyZone2b;
            zoneData.SafetyZone3a = aMStabProject.Stability.SafetyZoneAreas.SafetyZone3a;
            zoneData.SafetyZone3b = aMStabProject.Stability.SafetyZoneAreas.SafetyZone3b;
            zoneData.DikeTableHeight = aMStabProject.Stability.SafetyZoneAreas.DikeTableHeight;
		zoneData.StabilitySide = aMStabProject.Stability.SafetyZoneAreas.Calculationside;
            // True only for OvertoppingInlusive; every other overtopping setting gives false.
            zoneData.StandardOvertopping = aMStabProject.Stability.SafetyZoneAreas.StandardOvertopping == ZoneOvertoppingType.OvertoppingInlusive;
            zoneData.XMHWInfluence = aMStabProject.Stability.SafetyZoneAreas.DesignLevelInfluenceX;
            zoneData.YMHWInfluence = aMStabProject.Stability.SafetyZoneAreas.DesignLevelInfluenceY;
            zoneData.XRoadLeft = aMStabProject.Stability.SafetyZoneAreas.LeftSideMinimalRoad;
            zoneData.XRoadRight = aMStabProject.Stability.SafetyZoneAreas.RightSideMinimalRoad;
            zoneData.RemoldingReductionFactor = aMStabProject.Stability.SafetyZoneAreas.RemoldingFactor;
            zoneData.SchematizationReductionFactor = aMStabProject.Stability.SafetyZoneAreas.SchematizationFactor;
            zoneData.IsDOVCalculation = aMStabProject.Stability.SafetyZoneAreas.IsDOVCalculation;
            zoneData.XStartDOV = aMStabProject.Stability.SafetyZoneAreas.XStartDOV;
            zoneData.YStartDOV = aMStabProject.Stability.SafetyZoneAreas.YStartDOV;
            // In a DOV calculation, zone 1a takes the SafetyZone1DOV value and overwrites the
            // SafetyZone1a value assigned a few lines above.
            if (aMStabProject.Stability.SafetyZoneAreas.IsDOVCalculation) {
                zoneData.SafetyZone1a = aMStabProject.Stability.SafetyZoneAreas.SafetyZone1DOV;
            }
            zoneData.XSafeprofileStart = aMStabProject.Stability.SafetyZoneAreas.XSafeProfileStart;
            zoneData.XStart = aMStabProject.Stability.SafetyZoneAreas.RestProfileStartX;
            aStabilityObjects.SetZoneData(zoneData);

        }
        /// <summary>
        /// Loads points, then layers, then the surface line. GeometrySurfacePoints sets the
        /// SurfaceLine that the tree-on-slope loads later read, so this has to run before
        /// LoadLoads.
        /// </summary>
        public static void LoadGeometry(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject == null) {
                throw new GeometryException("Empty aMStabProject");
            }
            GeometryPoints(aMStabProject, ref aStabilityObjects);
            GeometryLayers(aMStabProject, ref aStabilityObjects);
            GeometrySurfacePoints(aMStabProject, ref aStabilityObjects);
        }
        
        /// <summary>
        /// Copies every geometry point's X and Z into GeometryPoints, replacing the array. A null
        /// Geometry or point list throws GeometryException, which the catch passes on.
        /// </summary>
        private static void GeometryPoints(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            try {
                if (aMStabProject.Geometry == null) {
                    throw new GeometryException("Empty Geometry object in GeometryPoints.");
                }
                if (aMStabProject.Geometry.Points == null) {
                    throw new GeometryException("Empty Points object in Geometry in GeometryPoints");
                }

                // The array length equals the project point count, so point index ii here matches
                // index ii in Geometry.Points.
                aStabilityObjects.GeometryPoints = new TPoints[aMStabProject.Geometry.Points.Count];
                for (int ii = 0; ii < aStabilityObjects.GeometryPoints.Length; ii++) {
                    aStabilityObjects.GeometryPoints[ii].XCoor = aMStabProject.Geometry.Points[ii].X;
                    aStabilityObjects.GeometryPoints[ii].ZCoor = aMStabProject.Geometry.Points[ii].Z;
                }
            } catch (GeometryException ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one TLayerRecord per geometry surface. Each record gets a material number that
        /// indexes SoilModel.Soils, plus the ordered corner points of the surface's outer loop. The
        /// corner order comes from the curve directions the GeometryRegenerator works out.
        /// </summary>
        private static void GeometryLayers(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects)
        {

            GeometryRegenerator regenerator = new GeometryRegenerator(aMStabProject.Geometry);

            // GeometryLoopDirections is read further down, so the curve–surface associations must
            // be set up here first.
            regenerator.SetupCurveSurfaceAssociations();


            // One layer per geometry surface, so layer index and surface index are the same.
            aStabilityObjects.Layers = new TLayerRecord[aMStabProject.Geometry.Surfaces.Count];

            for (int layerNumber = 0; layerNumber < aMStabProject.Geometry.Surfaces.Count; layerNumber++)
            {
                if (aMStabProject.Geometry == null)
                {
                    throw new GeometryException("Empty Geometry object in CoordinatesFromLayer");
                }
                if (aMStabProject.Geometry.Surfaces == null)
                {
                    throw new GeometryException("Empty Surfaces object in Geometry object in CoordinatesFromLayer");
                }

                // Looks for the soil profile surface that refers to this geometry surface.
                // FindIndex gives -1 when no profile surface does.
                var soilSurfaceIndex =
                    aMStabProject.Stability.SoilProfile.Surfaces.FindIndex(
                        x => x.GeometrySurface == aMStabProject.Geometry.Surfaces[layerNumber]);

                // When no profile surface refers to the geometry surface, the soil name is taken
                // from the profile surface at the same position as the layer, and the first soil
                // in SoilModel.Soils with that name is used. No match throws a GeometryException
                // naming the soil and the layer number.
                if (soilSurfaceIndex < 0)
                {
                    IEnumerable<Soil> soilEnumerable = aMStabProject.SoilModel.Soils.Where(
                        x => x.Name == aMStabProject.Stability.SoilProfile.Surfaces[layerNumber].Soil.Name);

                    var soils = soilEnumerable as IList<Soil> ?? soilEnumerable.ToList();

                    if (!soils.Any())
                    {
                        throw new GeometryException(string.Format("Soil {0} of layer {1} was not found in the soil list.",
                            aMStabProject.Stability.SoilProfile.Surfaces[layerNumber].Soil.Name, layerNumber));
                    }

                    Soil layerSoil = soils.First();
                    // The material number is the soil's position in SoilModel.Soils, which is the
                    // same position SoilList uses for StabSoilData, so the number also indexes the
                    // interface soil array.
                    aStabilityObjects.Layers[layerNumber].MaterialNumber =
                        aMStabProject.SoilModel.Soils.FindIndex(x => x == layerSoil);
                }
                else
                {
                    // Here the soil is found by name through the matched profile surface.
                    // FindIndex yields -1 if no soil carries that name, and the layer keeps that
                    // value.
                    aStabilityObjects.Layers[layerNumber].MaterialNumber =
                        aMStabProject.SoilModel.Soils.FindIndex(
                            x => x.Name == aMStabProject.Stability.SoilProfile.Surfaces[soilSurfaceIndex].Soil.Name);
                }

                // Number of curves in the outer loop, passed on as how many curves to walk.
                int coordinates = aMStabProject.Geometry.Surfaces[layerNumber].OuterLoop.CurveList.Count;
                GeometryLoop renderGeometryLoop = aMStabProject.Geometry.Surfaces[layerNumber].OuterLoop;

                var tempCoordinates = new List<Point>();    // Add temporary list to be able to insert more/ less coordinates.

                // The direction list for this loop is looked up by key first. If that fails, each
                // key is compared with Equals below, and the first key that matches supplies the
                // directions.
                if (regenerator.GeometryLoopDirections.TryGetValue(renderGeometryLoop, out List<CurveDirection> curvesdirection))
                {
                    tempCoordinates = CreateTempCoordinates(coordinates, curvesdirection, renderGeometryLoop);
                }
                else
                {
                    foreach (KeyValuePair<GeometryLoop, List<CurveDirection>> directions in regenerator.GeometryLoopDirections)
                    {
                        if (renderGeometryLoop.Equals(directions.Key))
                        {
                            tempCoordinates = CreateTempCoordinates(coordinates, directions.Value, renderGeometryLoop);
                            break;
                        }
                    }
                }

                // If neither lookup found directions, tempCoordinates is still the empty list, so
                // the layer gets zero points.
                aStabilityObjects.Layers[layerNumber].NumberOfLayerPoints = tempCoordinates.Count;

                aStabilityObjects.Layers[layerNumber].Layerpoints = new List<TPoints>();
                for (int coordinate = 0; coordinate < tempCoordinates.Count; coordinate++)
                {
                    aStabilityObjects.Layers[layerNumber].Layerpoints.Add(new TPoints(tempCoordinates[coordinate].x, tempCoordinates[coordinate].z));
                }
            }
        }

        /// <summary>
        /// Minimal X/Z pair used only while collecting loop corners, before they become TPoints.
        /// </summary>
        private struct Point
        {
            public double x;
            public double z;
        }

        /// <summary>
        /// Walks the first curves entries of the loop. For each curve it adds the head point and
        /// then the end point, taken in the curve's listed direction, and skips any point whose X
        /// and Z both exactly equal one already collected. For a triangle with curves A→B, B→C and
        /// C→A the first curve adds A and B, the second adds only C, and the third adds nothing,
        /// giving A, B, C. curvesdirection needs at least curves entries.
        /// </summary>
        private static List<Point> CreateTempCoordinates(int curves, List<CurveDirection> curvesdirection, GeometryLoop loop)
        {
            var tempCoordinates = new List<Point>(); // Add temporary list to be able to insert more/ less coordinates.

            for (int coordinate = 0; coordinate < curves; coordinate++)
            {
                // The direction decides which end of the curve counts as head and which as end, so
                // reversed curves still give points in loop order.
                var curveDirection = curvesdirection[coordinate];
                var pointx = loop.CurveList[coordinate].GetHeadPoint(curveDirection).X;
                var pointz = loop.CurveList[coordinate].GetHeadPoint(curveDirection).Z;
                // Exact double comparison: two points that differ only by rounding are both kept.
                if (!tempCoordinates.Exists(x => x.x == pointx && x.z == pointz))
                {
                    Point renderPoint1 = new Point();
                    renderPoint1.x = pointx;
                    renderPoint1.z = pointz;
                    tempCoordinates.Add(renderPoint1);
                }

                // The same direction entry is read again for the end point of the same curve.
                curveDirection = curvesdirection[coordinate];
                pointx = loop.CurveList[coordinate].GetEndPoint(curveDirection).X;
                pointz = loop.CurveList[coordinate].GetEndPoint(curveDirection).Z;
                if (!tempCoordinates.Exists(x => x.x == pointx && x.z == pointz))
                {
                    Point renderPoint2 = new Point();
                    renderPoint2.x = pointx;
                    renderPoint2.z = pointz;
                    tempCoordinates.Add(renderPoint2);
                }
            }

            return tempCoordinates;
        }

        /// <summary>
        /// Builds SurfaceLine from the first geometry loop that is not the outer loop of any
        /// surface. Its top curves give the points, duplicates are skipped and the order is
        /// reversed. If every loop is an outer loop, SurfaceLine is left unchanged. A null Geometry
        /// or loop list throws GeometryException.
        /// </summary>
        private static void GeometrySurfacePoints(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Geometry == null) {
                throw new GeometryException("Empty Geometry object in SurfacePoints.");
            }
            if (aMStabProject.Geometry.Loops == null) {
                throw new GeometryException("Empty Loops object in Geometry object in SurfacePoints");
            }
		
		for (int ii = 0; ii < aMStabProject.Geometry.Loops.Count; ii++) {
			// check if the loop isn't an outer loop, because these are already on P(l)
			bool aFound = false;
			// Compares the loop against the outer loop of every surface. The flag stays true once
			// any surface matches, because the search does not stop at the first hit.
			for (int jj = 0; jj < aMStabProject.Geometry.Surfaces.Count; jj++) {
				if (aMStabProject.Geometry.Loops[ii] == aMStabProject.Geometry.Surfaces[jj].OuterLoop) {
					aFound = true;
				}
			}
			if (!(aFound)) {
				// loop is innerloop, create surfaceline
				List<GeometryPoint> aSurfacePoints = new List<GeometryPoint>();
				
				// create points
				List<GeometryCurve> aTopCurves = aMStabProject.Geometry.GetTopOfLoop(aMStabProject.Geometry.Loops[ii]);
				// Each top curve gives its end point first and then its head point, each added
				// only if the list does not already Contain it, so shared corners appear once
				// before the list is reversed.
				for (int jj = 0; jj < aTopCurves.Count; jj++) {
					if (!(aSurfacePoints.Contains(aTopCurves[jj].EndPoint))) {
						aSurfacePoints.Add(aTopCurves[jj].EndPoint);
					}
					if (!(aSurfacePoints.Contains(aTopCurves[jj].HeadPoint))) {
						aSurfacePoints.Add(aTopCurves[jj].HeadPoint);
					}
				}
				
				// is clockwise, so reverse to be counter clockwise
				aSurfacePoints.Reverse();
				
				// copy points
				aStabilityObjects.SurfaceLine = new TPoints[aSurfacePoints.Count];
				for (int jj = 0; jj < aSurfacePoints.Count; jj++ ) {
					aStabilityObjects.SurfaceLine[jj].XCoor = aSurfacePoints[jj].X;
					aStabilityObjects.SurfaceLine[jj].ZCoor = aSurfacePoints[jj].Z;
				}
				
				// only one inner loop supported
				break;
			}
		}
	}

        /// <summary>
        /// Entry point for geotextiles. A null project throws GeoTextileException; null inner parts
        /// throw GeometryException in GeoTextiles.
        /// </summary>
        public static void LoadGeoTextiles(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject == null) {
                throw new GeoTextileException("Empty aMStabProject");
            }
            GeoTextiles(aMStabProject, ref aStabilityObjects);
        }

        /// <summary>
        /// Converts each project geotextile into a TGeotextiles with name, tensile strength,
        /// reduction zone length and a start and end point, then hands the array to SetGeoTextiles.
        /// </summary>
        private static void GeoTextiles(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Stability == null) {
                throw new GeometryException("Empty ReinforcementsModel object in GeoTextiles");
            }
            if (aMStabProject.Stability.Geotextiles == null) {
                throw new GeometryException("Empty Geotextiles object in GeoTextiles");
            }
            // Writes back into the project: HasGeotextile becomes true only when at least one
            // geotextile exists.
            aMStabProject.Stability.HasGeotextile = aMStabProject.Stability.Geotextiles.Count > 0;
            // Sized even when empty, so with no geotextiles SetGeoTextiles receives a zero-length
            // array and no elements are created.
            TGeotextiles[] geotextiles = new TGeotextiles[aMStabProject.Stability.Geotextiles.Count];
            if (aMStabProject.Stability.HasGeotextile) {
                for (int ii = 0; ii < aMStabProject.Stability.Geotextiles.Count; ii++) {
                    geotextiles[ii] = new TGeotextiles();
                    geotextiles[ii].TextileName = aMStabProject.Stability.Geotextiles[ii].Name;
                    geotextiles[ii].ETS = aMStabProject.Stability.Geotextiles[ii].EffectiveTensileStrength;
                    geotextiles[ii].LengthOfReductionZone = aMStabProject.Stability.Geotextiles[ii].ReductionArea;
                    // Start point first, then end point, each as X and Z, so every geotextile is a
                    // two-point segment.
                    geotextiles[ii].Addpoint(aMStabProject.Stability.Geotextiles[ii].StartX, aMStabProject.Stability.Geotextiles[ii].StartZ);
                    geotextiles[ii].Addpoint(aMStabProject.Stability.Geotextiles[ii].EndX, aMStabProject.Stability.Geotextiles[ii].EndZ);
                }
            }
            aStabilityObjects.SetGeoTextiles(geotextiles);
        }

        #region 'Loads'
        /// <summary>
        /// Loads must stay in this order. TreeOnSlope decides whether the tree is used, and
        /// UniformLoads and LineLoads read that decision to reserve extra entries. TreeOnSlope also
        /// reads the SurfaceLine from LoadGeometry.
        /// </summary>
        public static void LoadLoads(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject == null) {
                throw new LoadsException("Empty aMStabProject");
            }
            TreeOnSlope(aMStabProject, ref aStabilityObjects);
            UniformLoads(aMStabProject, ref aStabilityObjects);
            LineLoads(aMStabProject, ref aStabilityObjects);
            Nails(aMStabProject, ref aStabilityObjects);
            EarthQuakeFactors(aMStabProject, ref aStabilityObjects);
            ConsolidationLoads(aMStabProject, ref aStabilityObjects);
            ConsolidationEarthQuake(aMStabProject, ref aStabilityObjects);
        }

        /// <summary>
        /// Copies the tree-on-slope settings. When the wind force is not negligible, it also lets
        /// the tree object derive its own loads from the surface line and marks it as used. A null
        /// TreeOnSlope in the project returns without touching the record's current tree.
        /// </summary>
        private static void TreeOnSlope(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Stability == null) {
                throw new LoadsException("Empty Loads in Tree on slope");
            }
            if (aMStabProject.Stability.TreeOnSlope == null) {
                return;
            }

            aStabilityObjects.TreeOnSlope = new TTreeOnSlope();
            aStabilityObjects.TreeOnSlope.AngleOfDistribution = aMStabProject.Stability.TreeOnSlope.AngleOfDistribution;
            aStabilityObjects.TreeOnSlope.WindForce = aMStabProject.Stability.TreeOnSlope.WindForce;
            aStabilityObjects.TreeOnSlope.XCoordinate = aMStabProject.Stability.TreeOnSlope.X;
            aStabilityObjects.TreeOnSlope.ZCoordinate = aMStabProject.Stability.TreeOnSlope.Z;
            aStabilityObjects.TreeOnSlope.WidthOfRootZone = aMStabProject.Stability.TreeOnSlope.WidthOfRootZone;
            // Wind force counts only above 0.0001 in absolute value. A force of 0.00005 leaves
            // IsUsed unset, so no extra uniform or line loads are added for the tree.
            if (System.Math.Abs(aStabilityObjects.TreeOnSlope.WindForce) > 0.0001) {
                // The tree gets the SurfaceLine built by GeometrySurfacePoints before CreateLoads,
                // so that line must already be loaded.
                aStabilityObjects.TreeOnSlope.SurfaceLine = aStabilityObjects.SurfaceLine;
                aStabilityObjects.TreeOnSlope.CreateLoads();
                aStabilityObjects.TreeOnSlope.IsUsed = true;
            }
        }

        /// <summary>
        /// Copies the user uniform loads and, when the tree is used, appends the tree's loading and
        /// unloading loads after them. A null uniform load list throws LoadsException.
        /// </summary>
        private static void UniformLoads(MStabProject aMStabProject, ref TInterfaceData stabilityObjects) {
            int treeOnSlopeUniformLoads = 0;
            if (stabilityObjects.TreeOnSlope != null && stabilityObjects.TreeOnSlope.IsUsed) {
                // Two extra slots are reserved: one for the tree's loading load and one for its
                // unloading load.
                treeOnSlopeUniformLoads = 2;
            }
            if (aMStabProject.Stability == null) {
                throw new LoadsException("Empty Loads in UniformLoad");
            }
            if (aMStabProject.Stability.UniformLoads == null) {
                throw new LoadsException("Empty UniformLoads in Loads in UniformLoad");
            }
            // Example: 3 project loads plus a used tree give an array of 5. Indices 0 to 2 hold
            // the project loads, and 3 and 4 get the tree's loading and unloading.
            stabilityObjects.UniformLoad = new TUniformLoad[aMStabProject.Stability.UniformLoads.Count + treeOnSlopeUniformLoads];
            for (int ii = 0; ii < aMStabProject.Stability.UniformLoads.Count; ii++) {
                stabilityObjects.UniformLoad[ii] = new TUniformLoad();
                stabilityObjects.UniformLoad[ii].UniformLoadName = aMStabProject.Stability.UniformLoads[ii].Name;
                stabilityObjects.UniformLoad[ii].LoadType = aMStabProject.Stability.UniformLoads[ii].LoadType;
                stabilityObjects.UniformLoad[ii].DistributionAngle = aMStabProject.Stability.UniformLoads[ii].DistributionAngle;
                stabilityObjects.UniformLoad[ii].Magnitude = aMStabProject.Stability.UniformLoads[ii].Magnitude;
                stabilityObjects.UniformLoad[ii].Xstart = aMStabProject.Stability.UniformLoads[ii].XStart;
                stabilityObjects.UniformLoad[ii].Xend = aMStabProject.Stability.UniformLoads[ii].XEnd;
            }
            if (treeOnSlopeUniformLoads > 0) {
                // loading and unloading uniform loads for the tree on the slope.
                int uni = aMStabProject.Stability.UniformLoads.Count;
                stabilityObjects.UniformLoad[uni] = new TUniformLoad();
                // The slot ends up holding the tree's UniformLoading object; the new TUniformLoad
                // on the line above is replaced at once.
                stabilityObjects.UniformLoad[uni] = stabilityObjects.TreeOnSlope.UniformLoading;
                uni = aMStabProject.Stability.UniformLoads.Count + 1;
                stabilityObjects.UniformLoad[uni] = new TUniformLoad();
                stabilityObjects.UniformLoad[uni] = stabilityObjects.TreeOnSlope.UniformUnLoading;
            }
        }

        /// <summary>
        /// Copies the user line loads and, when the tree is used, appends the tree's line load as
        /// the last entry. A null line load list throws LoadsException.
        /// </summary>
        private static void LineLoads(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            int treeOnSlopeLineLoads = 0;
            if (aStabilityObjects.TreeOnSlope != null && aStabilityObjects.TreeOnSlope.IsUsed) {
                treeOnSlopeLineLoads = 1;
            }
            if (aMStabProject.Stability == null) {
                throw new LoadsException("Empty Loads in LineLoads");
            }
            if (aMStabProject.Stability.LineLoads == null) {
                throw new LoadsException("Empty LineLoads in Loads in LineLoads");
            }

            // Example: 2 project line loads plus a used tree give 3 entries, and index 2 receives
            // TreeOnSlope.LineLoad.
            aStabilityObjects.LineLoad = new TLineLoad[aMStabProject.Stability.LineLoads.Count + treeOnSlopeLineLoads];
            for (int ii = 0; ii < aMStabProject.Stability.LineLoads.Count; ii++) {
                aStabilityObjects.LineLoad[ii] = new TLineLoad();
                aStabilityObjects.LineLoad[ii].LineLoadName = aMStabProject.Stability.LineLoads[ii].Name;
                aStabilityObjects.LineLoad[ii].DirectionAngle = aMStabProject.Stability.LineLoads[ii].Direction;
                aStabilityObjects.LineLoad[ii].DistributionAngle = aMStabProject.Stability.LineLoads[ii].Distribution;
                aStabilityObjects.LineLoad[ii].Magnitude = aMStabProject.Stability.LineLoads[ii].Magnitude;
                aStabilityObjects.LineLoad[ii].X = aMStabProject.Stability.LineLoads[ii].X;
                aStabilityObjects.LineLoad[ii].Z = aMStabProject.Stability.LineLoads[ii].Z;
            }
            if (treeOnSlopeLineLoads > 0) {
                // 1 horizontal line load for the Tree on the slope.
                int line = aMStabProject.Stability.LineLoads.Count;
                aStabilityObjects.LineLoad[line] = new TLineLoad();
                aStabilityObjects.LineLoad[line] = aStabilityObjects.TreeOnSlope.LineLoad;
            }
        }

        /// <summary>
        /// Converts each project nail into a TNail, including geometry, strength values and the
        /// shear and lateral stress curves. A null nail list throws LoadsException.
        /// </summary>
        private static void Nails(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {

            if (aMStabProject.Stability == null) {
                throw new LoadsException("Empty Loads in Nails");
            }
            if (aMStabProject.Stability.Nails == null) {
                throw new LoadsException("Empty Nails in Loads in Nails");
            }

            aStabilityObjects.Nail = new TNail[aMStabProject.Stability.Nails.Count];
            for (int ii = 0; ii < aMStabProject.Stability.Nails.Count; ii++) {
                // Each nail is built with a reference to the interface record itself.
                aStabilityObjects.Nail[ii] = new TNail(aStabilityObjects);
                aStabilityObjects.Nail[ii].NailName = aMStabProject.Stability.Nails[ii].Name;
                // Converts the direction: a project direction of 0 becomes -90, 30 becomes -120,
                // and -90 becomes 0.
                aStabilityObjects.Nail[ii].DirectionAngle = -aMStabProject.Stability.Nails[ii].Direction - 90.0; //the calculation uses another direction definition
                aStabilityObjects.Nail[ii].HorizontalSpacing = aMStabProject.Stability.Nails[ii].HorizontalSpacing;
                aStabilityObjects.Nail[ii].Length = aMStabProject.Stability.Nails[ii].Length;
                aStabilityObjects.Nail[ii].CriticalAngle = aMStabProject.Stability.Nails[ii].CriticalAngle;
                aStabilityObjects.Nail[ii].DiameterNail = aMStabProject.Stability.Nails[ii].DiameterNail;
                aStabilityObjects.Nail[ii].DiameterGrout = aMStabProject.Stability.Nails[ii].DiameterGrout;
                aStabilityObjects.Nail[ii].YieldForce = aMStabProject.Stability.Nails[ii].YieldForce;
                aStabilityObjects.Nail[ii].PlasticMoment = aMStabProject.Stability.Nails[ii].PlasticMoment;
                aStabilityObjects.Nail[ii].BendingStiffness = aMStabProject.Stability.Nails[ii].BendingStiffness;
                aStabilityObjects.Nail[ii].IsFacingUsed = aMStabProject.Stability.Nails[ii].UseFacing;
                aStabilityObjects.Nail[ii].X = aMStabProject.Stability.Nails[ii].X;
                // The nail's Y receives the project Z, since the cross-section is in the X–Z
                // plane.
                aStabilityObjects.Nail[ii].Y = aMStabProject.Stability.Nails[ii].Z;
                aStabilityObjects.Nail[ii].UseShearstressTable = aMStabProject.Stability.Nails[ii].UseShearStress;
                aStabilityObjects.Nail[ii].UseLateralStressTable = aMStabProject.Stability.Nails[ii].UseLateralStress;
                aStabilityObjects.Nail[ii].MaxPullForce = aMStabProject.Stability.Nails[ii].MaxPullForce;
                aStabilityObjects.Nail[ii].MaxMom = aMStabProject.Stability.Nails[ii].MaxMom;
                aStabilityObjects.Nail[ii].EI = aMStabProject.Stability.Nails[ii].EI;


                // A new shear stress table replaces any earlier one before the curve points are
                // set.
                aStabilityObjects.Nail[ii].ShearStressTable = new TShearStressTable();

                for (int teken = 0; teken < aMStabProject.Stability.Nails[ii].ShearStressCurve.ShearStresses.Count; teken++) {
                    // NPoints is assigned only inside the loop, before each SetSigma and
                    // SetDistance, so an empty curve leaves NPoints at the new table's initial
                    // value.
                    aStabilityObjects.Nail[ii].ShearStressTable.NPoints = aMStabProject.Stability.Nails[ii].ShearStressCurve.ShearStresses.Count;

                    aStabilityObjects.Nail[ii].ShearStressTable.SetSigma(teken, aMStabProject.Stability.Nails[ii].ShearStressCurve.ShearStresses[teken].Sigma);
                    aStabilityObjects.Nail[ii].ShearStressTable.SetDistance(teken, aMStabProject.Stability.Nails[ii].ShearStressCurve.ShearStresses[teken].Distance);

                }

                // The lateral table is filled from the lateral curve's ShearStresses list, in the
                // same way as the shear table above.
                aStabilityObjects.Nail[ii].LateralStressCurves = new TLateralStressTable();

                for (int teken = 0; teken < aMStabProject.Stability.Nails[ii].LateralStressCurve.ShearStresses.Count; teken++) {
                    aStabilityObjects.Nail[ii].LateralStressCurves.NPoints = aMStabProject.Stability.Nails[ii].LateralStressCurve.ShearStresses.Count;
                    aStabilityObjects.Nail[ii].LateralStressCurves.SetSigma(teken, aMStabProject.Stability.Nails[ii].LateralStressCurve.ShearStresses[teken].Sigma);
                    aStabilityObjects.Nail[ii].LateralStressCurves.SetDistance(teken, aMStabProject.Stability.Nails[ii].LateralStressCurve.ShearStresses[teken].Distance);
                }
            }
        }

        /// <summary>
        /// Passes free water, horizontal and vertical quake factors to SetEarthQuakeFactors. With
        /// no Earthquake object it returns and the factors stay as they were. A null Stability
        /// throws LoadsException.
        /// </summary>
        private static void EarthQuakeFactors(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject.Stability == null) {
                throw new LoadsException("Empty Loads in EarthQuakeFactors");
            }

            if (aMStabProject.Stability.Earthquake == null) {
                return;
            }

            aStabilityObjects.SetEarthQuakeFactors(aMStabProject.Stability.Earthquake.FreeWaterFact, aMStabProject.Stability.Earthquake.HorQuakeFact, aMStabProject.Stability.Earthquake.VerQuakeFact);

        }

        /// <summary>
        /// Stores, for each soil profile surface, the degree of consolidation under the
        /// consolidation load, read from ConsolidationMatrix. The array is indexed like
        /// SoilProfile.Surfaces.
        /// </summary>
        private static void ConsolidationLoads(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            aStabilityObjects.DegreeOfConsolidationLoads = new double[aMStabProject.Stability.SoilProfile.Surfaces.Count];
            // Each index is written independently, so running from last to first gives the same
            // array as a forward loop.
            for (int ii = aMStabProject.Stability.SoilProfile.Surfaces.Count - 1; ii >= 0; ii--) {
                aStabilityObjects.DegreeOfConsolidationLoads[ii] = aMStabProject.Stability.ConsolidationMatrix.GetConsolidation(aMStabProject.Stability.ConsolidationLoad, aMStabProject.Stability.SoilProfile.Surfaces[ii]);
            }



        }

        /// <summary>
        /// Like ConsolidationLoads, but asks the matrix for the consolidation caused by the
        /// Earthquake object, and stores the per-surface array in the earthquake section through
        /// Get/SetEarthQuake.
        /// </summary>
        private static void ConsolidationEarthQuake(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            TEarthquakeData eq = aStabilityObjects.GetEarthQuake();
            eq.DegreeOfConsolidation = new double[aMStabProject.Stability.SoilProfile.Surfaces.Count];
            for (int ii = 0; ii < aMStabProject.Stability.SoilProfile.Surfaces.Count; ii++) {
                eq.DegreeOfConsolidation[ii] = aMStabProject.Stability.ConsolidationMatrix.GetConsolidation(aMStabProject.Stability.Earthquake, aMStabProject.Stability.SoilProfile.Surfaces[ii]);
            }
            aStabilityObjects.SetEarthQuake(eq);
        }
        #endregion 'Loads'

        #region 'Soil'
        /// <summary>
        /// The soil steps must keep this order: SoilList links soils to the arrays StressTables
        /// creates, and reads stress tables by index from them.
        /// </summary>
        public static void LoadSoil(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            if (aMStabProject == null) {
                throw new SoilException("Empty aMStabProject");
            }
            StressTables(aMStabProject, ref aStabilityObjects);
            SoilList(aMStabProject, ref aStabilityObjects);
            ConsolidationSoil(aMStabProject, ref aStabilityObjects);
            FillProbabilisticDefaults(aMStabProject, ref aStabilityObjects);
        }

        /// <summary>
        /// Builds the bond stress tables, if any, and then the sigma–tau stress tables, each in the
        /// same order as the soil model's curve lists, so list indexes match array indexes. A null
        /// soil model or stress curve list throws SoilException.
        /// </summary>
        private static void StressTables(MStabProject aMStabProject, ref TInterfaceData stabilityObjects) {

            if (aMStabProject.SoilModel == null) {
                throw new SoilException("Empty SoilModel. Did you load a correct XML file?");
            }

            if (aMStabProject.SoilModel.StressCurves == null) {
                throw new SoilException("Empty StressCurves in SoilModel. Did you load a correct XML file?");
            }

            // Bond tables are replaced only when the project has at least one bond curve. With
            // none, BondStresstable keeps whatever it held before.
            if (aMStabProject.SoilModel.BondStressCurves != null && aMStabProject.SoilModel.BondStressCurves.Count > 0) {
                stabilityObjects.BondStresstable = new TStressTable[aMStabProject.SoilModel.BondStressCurves.Count];
                for (int i = 0; i < aMStabProject.SoilModel.BondStressCurves.Count; i++) {
                    stabilityObjects.BondStresstable[i] = new TStressTable();
                    stabilityObjects.BondStresstable[i].StressTableName = aMStabProject.SoilModel.BondStressCurves[i].Name;
                    stabilityObjects.BondStresstable[i].NPoints = aMStabProject.SoilModel.BondStressCurves[i].BondStresses.Count;

                    for (int sti = 0; sti < aMStabProject.SoilModel.BondStressCurves[i].BondStresses.Count; sti++) {
                       
                        stabilityObjects.BondStresstable[i].SetSigma(sti, aMStabProject.SoilModel.BondStressCurves[i].BondStresses[sti].Sigma);
                      
                        stabilityObjects.BondStresstable[i].SetTau(sti, aMStabProject.SoilModel.BondStressCurves[i].BondStresses[sti].Tau);
                    }
                }
            }

            // Every stress curve gets a table with name, number of tests and, per point, sigma,
            // tau, mean tau and characteristic tau. NPoints is set before the points are written.
            stabilityObjects.Stresstable = new TStressTable[aMStabProject.SoilModel.StressCurves.Count];
            for (int i = 0; i < aMStabProject.SoilModel.StressCurves.Count; i++) {
                stabilityObjects.Stresstable[i] = new TStressTable();
                stabilityObjects.Stresstable[i].StressTableName = aMStabProject.SoilModel.StressCurves[i].Description;
                stabilityObjects.Stresstable[i].NTests = aMStabProject.SoilModel.StressCurves[i].NumberOfTest;
                stabilityObjects.Stresstable[i].NPoints = aMStabProject.SoilModel.StressCurves[i].SigmaTaus.Count;
                for (int sti = 0; sti < aMStabProject.SoilModel.StressCurves[i].SigmaTaus.Count; sti++) {
                    stabilityObjects.Stresstable[i].SetSigma(sti, aMStabProject.SoilModel.StressCurves[i].SigmaTaus[sti].Sigma);
                    stabilityObjects.Stresstable[i].SetTau(sti, aMStabProject.SoilModel.StressCurves[i].SigmaTaus[sti].Tau);
                    stabilityObjects.Stresstable[i].SetTauAverage(sti, aMStabProject.SoilModel.StressCurves[i].SigmaTaus[sti].TauMean);
                    stabilityObjects.Stresstable[i].SetTauKarakteristik(sti, aMStabProject.SoilModel.StressCurves[i].SigmaTaus[sti].TauCharacteristic);
                }
            }
        }

        /// <summary>
        /// Linear search by curve name. Returns the position of the first curve with an equal name,
        /// or -1 when none matches or the list is empty.
        /// </summary>
        private static int FindCurveIndexByName(string stressCurveName, List<StressCurve> stressCurves) {
            int findIndex = -1;
            int actIndex = -1;
            foreach (StressCurve curve in stressCurves) {
                actIndex++;
                if (curve.Name == stressCurveName) {
                    findIndex = actIndex;
                    break;
                }
            }
            return findIndex;
        }

        /// <summary>
        /// Converts every soil in SoilModel.Soils into a TStabSoilData at the same index, which is
        /// what layer material numbers refer to. It copies unit weights, strength model,
        /// probabilistic settings, strength parameters with their stochastic data, and links to
        /// stress and bond stress tables. A null soil model or soil list throws.
        /// </summary>
        private static void SoilList(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {

            if (aMStabProject.SoilModel == null) {
                throw new SoilException("Empty Soils object in SoilList");
            }
            if (aMStabProject.SoilModel.Soils == null) {
                throw new SoilException("Empty Soils object in SoilList");
            }
            aStabilityObjects.StabSoilData = new TStabSoilData[aMStabProject.SoilModel.Soils.Count];

            for (int ii = 0; ii < aMStabProject.SoilModel.Soils.Count; ii++) {

                TStabSoilData asoil = new TStabSoilData();
                var soil = aMStabProject.SoilModel.Soils[ii];
                // The new soil object goes into the array first and its fields are filled
                // afterwards.
                aStabilityObjects.StabSoilData[ii] = asoil;
                asoil.Name = soil.Description;
                asoil.GamDry = soil.AbovePhreaticLevel;
                asoil.GamWet = soil.BelowPhreaticLevel;
                // The switch below runs regardless of this flag, so ctUndefined remains only when
                // the soil's shear strength model matches none of the six cases.
                if (soil.UseDefaultShearStrengthInput) {
                    asoil.MaterialStrength = TMatStrengthTypeSet.ctUndefined;
                }
                switch (soil.ShearStrengthModel) {
                    case ShearStrengthModel.CPhiSoil: {
                            asoil.MaterialStrength = TMatStrengthTypeSet.ctCPhiSoil;
                            break;
                        }

                    case ShearStrengthModel.IncreaseOfCuWithDepth: {
                            asoil.MaterialStrength = TMatStrengthTypeSet.ctCuConstant;
                            break;
                        }

                    case ShearStrengthModel.IncreaseOfCuWithDepthIn3LinesRelative: {
                            asoil.MaterialStrength = TMatStrengthTypeSet.ctCuRelative;
                            break;
                        }

                    case ShearStrengthModel.IncreaseOfCuWithDepthIn3Lines: {
                            asoil.MaterialStrength = TMatStrengthTypeSet.ctCu;
                            break;
                        }

                    case ShearStrengthModel.StressState: {
                            asoil.MaterialStrength = TMatStrengthTypeSet.ctStressState;
                            break;
                        }

                    case ShearStrengthModel.Uplift: {
                            asoil.MaterialStrength = TMatStrengthTypeSet.ctUplift;
                            break;
                        }
                }
                // Same rule as the model default: pvNone outside reliability runs, otherwise
                // Stohastic maps to pvDeviation and DesignvalueMethod to pvDesignValue; other
                // options leave the field as constructed.
                if (!aMStabProject.Stability.IsReliability) {
                    asoil.ProbInputValues = TProbInputValuesSet.pvNone;
                } else {
                    switch (soil.InputModeReliabilityAnalysisOption) {
                        case ReliabilityAnalysisOption.Stohastic: {
                                asoil.ProbInputValues = TProbInputValuesSet.pvDeviation;
                                break;
                            }

                        case ReliabilityAnalysisOption.DesignvalueMethod: {
                                asoil.ProbInputValues = TProbInputValuesSet.pvDesignValue;
                                break;
                            }
                    }
                }
                asoil.Cohesion = soil.Cohesion;
                asoil.Phi = soil.FrictionAngle;
                asoil.RatioCuPc = soil.RatioCuPc;
                asoil.RatioCuPcPassive = soil.RatioCuPcPassive;
                asoil.RatioCuPcActive = soil.RatioCuPcActive;
                asoil.POP = soil.POP;
                asoil.CuTop = soil.CuTop;
                asoil.CuActiveTop = soil.CuActiveTop;
                asoil.CuPassiveTop = soil.CuPassiveTop;
                asoil.CuBottom = soil.CuBottom;
                asoil.CuActiveBottom = soil.CuActiveBottom;
                asoil.CuPassiveBottom = soil.CuPassiveBottom;
                asoil.CuGradient = soil.CuGradient;
                asoil.PorePressureFactor = soil.PorePressureFactor;
                asoil.ExcessPorePressure = soil.ExcessPorePressure;
                asoil.RestSlope = soil.RestSlope;
                asoil.StdCohesion = soil.CohesionStochast.Deviation;
                asoil.StdCu = soil.CuStochast.Deviation;
                asoil.StdCuGradient = soil.CuGradientStochast.Deviation;
                asoil.StdCuTop = soil.CuTopStochast.Deviation;
                asoil.StdPn = soil.PnStochast.Deviation;
                asoil.StdPhi = soil.FrictionAngleStochast.Deviation;
                asoil.StdPOP = soil.POPStochast.Deviation;
                asoil.StdRatioCuPc = soil.RatioCuPcStochast.Deviation;
                asoil.StdRatioCuPcActive = soil.RatioCuPcActiveStochast.Deviation;
                asoil.StdRatioCuPcPassive = soil.RatioCuPcPassiveStochast.Deviation;
                // RRatio's deviation comes from the RatioCuPc stochast, as do its distribution,
                // design deviation and design factor below; RRatio itself is set from RatioCuPc
                // further down.
                asoil.StdRRatio = soil.RatioCuPcStochast.Deviation;
                asoil.DistCohesion = ConvertToDistributionType(soil.CohesionStochast.DistributionType);
                asoil.DistCu = ConvertToDistributionType(soil.CuStochast.DistributionType);
                asoil.DistCuGradient = ConvertToDistributionType(soil.CuGradientStochast.DistributionType);
                asoil.DistCuTop = ConvertToDistributionType(soil.CuTopStochast.DistributionType);
                asoil.DistPhi = ConvertToDistributionType(soil.FrictionAngleStochast.DistributionType);
                asoil.DistPn = ConvertToDistributionType(soil.PnStochast.DistributionType);
                asoil.DistPOP = ConvertToDistributionType(soil.POPStochast.DistributionType);
                asoil.DistRatioCuPc = ConvertToDistributionType(soil.RatioCuPcStochast.DistributionType);
                asoil.DistRatioCuPcActive = ConvertToDistributionType(soil.RatioCuPcActiveStochast.DistributionType);
                asoil.DistRatioCuPcPassive = ConvertToDistributionType(soil.RatioCuPcPassiveStochast.DistributionType);
                asoil.DistRRatio = ConvertToDistributionType(soil.RatioCuPcStochast.DistributionType);
                asoil.DistStressTable = ConvertToDistributionType(soil.StressTableStochast.DistributionType);
                asoil.FormReferencePn = soil.FormReferencePn;

                // Rock maps to tfUndefined; a soil type outside the five cases throws.
                asoil.SoilType = ConvertToSoilType(soil.SoilType);
                asoil.RRatio = soil.RatioCuPc;

                asoil.DesignStdPOP = soil.POPStochast.DesignDeviation;
                asoil.DesignStdCohesion = soil.CohesionStochast.DesignDeviation;
                asoil.DesignStdPhi = soil.FrictionAngleStochast.DesignDeviation;
                asoil.DesignStdCu = soil.CuStochast.DesignDeviation;
                asoil.DesignStdRatioCuPc = soil.RatioCuPcStochast.DesignDeviation;
                asoil.DesignStdRRatio = soil.RatioCuPcStochast.DesignDeviation;

                asoil.DesignPartialPOP = soil.POPStochast.DesignFactor;
                asoil.DesignPartialCohesion = soil.CohesionStochast.DesignFactor;
                asoil.DesignPartialPhi = soil.FrictionAngleStochast.DesignFactor;
                asoil.DesignPartialCu = soil.CuStochast.DesignFactor;
                asoil.DesignPartialRatioCuPc = soil.RatioCuPcStochast.DesignFactor;
                asoil.DesignPartialRRatio = soil.RatioCuPcStochast.DesignFactor;

                asoil.ExcessPorePressure = soil.ExcessPorePressure;
                asoil.PorePressureFactor = soil.PorePressureFactor;

                asoil.UseProbDefaults = soil.UseDefaultProbabilisticValues;

                asoil.SoilGroup = soil.SoilGroup;


                // The soil's stress curve is first looked up by position in the curve list. If it
                // is not found there, it is looked up by name. A found index links the soil to the
                // table already built by StressTables.
                StressCurve stressTable = aMStabProject.SoilModel.Soils[ii].StressTable;
                if (stressTable != null) {
                    asoil.StressTableNr = aMStabProject.SoilModel.StressCurves.IndexOf(stressTable);
                   
                    if (asoil.StressTableNr < 0) {
                        asoil.StressTableNr = FindCurveIndexByName(stressTable.Name, aMStabProject.SoilModel.StressCurves);
                    }
                    // A curve found neither way leaves StressTableNr negative and no table is
                    // linked.
                    if (asoil.StressTableNr >= 0) {
                        TStressTable tableReference = aStabilityObjects.Stresstable[asoil.StressTableNr];
                        asoil.StressTable = tableReference;
                        asoil.StressTable.StressTableName = stressTable.Name;
                        aStabilityObjects.StabSoilData[ii].StressTable = tableReference;
                    }
                }

               
                // Bond tables are matched only by IndexOf, with no name fallback; a negative index
                // links nothing.
                BondStressCurve bondStressTable = aMStabProject.SoilModel.Soils[ii].BondStressTable;
                if (bondStressTable != null) {
                    asoil.BondStressTableNr = aMStabProject.SoilModel.BondStressCurves.IndexOf(bondStressTable);
                    if (asoil.BondStressTableNr >= 0) {
                        asoil.BondStressTable = aStabilityObjects.BondStresstable[asoil.BondStressTableNr];
                        asoil.BondStressTable.StressTableName = bondStressTable.Name;
                        aStabilityObjects.StabSoilData[ii].BondStressTable = aStabilityObjects.BondStresstable[asoil.BondStressTableNr];
                    }
                }

            }

        }

        /// <summary>
        /// Maps the project soil type onto the interface set: Sand, Clay, GravelyClay and Peat to
        /// their counterparts, Rock to tfUndefined. Any other value throws.
        /// </summary>
        private static TSoilTypeSet ConvertToSoilType(SoilType soilType) {
            switch (soilType) {
                case SoilType.Sand:
                    return TSoilTypeSet.tfSand;
                case SoilType.Rock:
                    return TSoilTypeSet.tfUndefined;
                case SoilType.Clay:
                    return TSoilTypeSet.tfClay;
                case SoilType.GravelyClay:
                    return TSoilTypeSet.tfGravelyClay;
                case SoilType.Peat:
                    return TSoilTypeSet.tfPeat;
                default:
                    throw new System.Exception("Cannot convert distribution type: " + soilType);
            }
        }

        /// <summary>
        /// Maps distribution kinds onto the interface set: Deterministic, LogNormal and Normal by
        /// name, Rectangular to dtProbabilistic and Triangular to dtTruncated. Any other kind
        /// throws.
        /// </summary>
        private static TDistributionTypeSet ConvertToDistributionType(Quarovan.Probabilistic.DistributionType distribution) {
            switch (distribution) {
                case Quarovan.Probabilistic.DistributionType.Deterministic:
                    return TDistributionTypeSet.dtDeterministic;
                case Quarovan.Probabilistic.DistributionType.LogNormal:
                    return TDistributionTypeSet.dtLogNormal;
                case Quarovan.Probabilistic.DistributionType.Rectangular:
                    return TDistributionTypeSet.dtProbabilistic;
                case Quarovan.Probabilistic.DistributionType.Normal:
                    return TDistributionTypeSet.dtNormal;
                case Quarovan.Probabilistic.DistributionType.Triangular:
                    return TDistributionTypeSet.dtTruncated;
                default:
                    throw new System.Exception("Cannot convert distribution type: " + distribution);
            }
        }


        /// <summary>
        /// Builds a square matrix of consolidation degrees over the soil profile surfaces, indexed
        /// [top layer][underlying layer] and including the diagonal. With 3 surfaces it holds 3
        /// rows of 3 values, from 9 ConsolidationMatrix calls.
        /// </summary>
        private static void ConsolidationSoil(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {
            aStabilityObjects.DegreeOfConsolidationSoil = new double[aMStabProject.Stability.SoilProfile.Surfaces.Count][];


            for (int toplayer = 0; toplayer < aMStabProject.Stability.SoilProfile.Surfaces.Count; toplayer++) {
                aStabilityObjects.DegreeOfConsolidationSoil[toplayer] = new double[aMStabProject.Stability.SoilProfile.Surfaces.Count];
                for (int underlying = 0; underlying < aMStabProject.Stability.SoilProfile.Surfaces.Count; underlying++) {
                    aStabilityObjects.DegreeOfConsolidationSoil[toplayer][underlying] = aMStabProject.Stability.ConsolidationMatrix.GetConsolidation(aMStabProject.Stability.SoilProfile.Surfaces[toplayer], aMStabProject.Stability.SoilProfile.Surfaces[underlying]);
                }
            }
        }

        /// <summary>
        /// Copies the project's default stochastic settings into a new TProbabilisticDefaults. For
        /// each quantity it takes the design factor, design deviation, converted distribution type,
        /// and either the variation or the deviation. The limit values for Bishop and Van instead
        /// take distribution, mean and deviation.
        /// </summary>
        private static void FillProbabilisticDefaults(MStabProject aMStabProject, ref TInterfaceData aStabilityObjects) {

            TProbabilisticDefaults probabilisticDefaults = new TProbabilisticDefaults();

            aStabilityObjects.ProbabilisticDefaults = probabilisticDefaults;
            ProbabilisticDefaults defaults = aMStabProject.Stability.ProbabilisticDefaults;
            probabilisticDefaults.CohesionDesignPartial = defaults.CohesionStochast.DesignFactor;
            probabilisticDefaults.CohesionDesignStdDev = defaults.CohesionStochast.DesignDeviation;
            probabilisticDefaults.CohesionDistribution = ConvertToDistributionType(defaults.CohesionStochast.DistributionType);
            probabilisticDefaults.CohesionVariationTotal = defaults.CohesionStochast.Variation;
            probabilisticDefaults.CompressionRatioDesignPartial = defaults.CompressionStochast.DesignFactor;
            probabilisticDefaults.CompressionRatioDesignStdDev = defaults.CompressionStochast.DesignDeviation;
            probabilisticDefaults.CompressionRatioDistribution = ConvertToDistributionType(defaults.CompressionStochast.DistributionType);
            probabilisticDefaults.CompressionRatioVariationTotal = defaults.CompressionStochast.Variation;
            probabilisticDefaults.ConsolidationCoefDesignPartial = defaults.ConsolidationStochast.DesignFactor;
            probabilisticDefaults.ConsolidationCoefDesignStdDev = defaults.ConsolidationStochast.DesignDeviation;
            probabilisticDefaults.ConsolidationCoefDistribution = ConvertToDistributionType(defaults.ConsolidationStochast.DistributionType);
            // The consolidation coefficient and hydraulic pressure totals take Deviation, while
            // the other quantities take Variation.
            probabilisticDefaults.ConsolidationCoefTotalStdDev = defaults.ConsolidationStochast.Deviation;
            probabilisticDefaults.CuDesignPartial = defaults.CuStochast.DesignFactor;
            probabilisticDefaults.CuDesignStdDev = defaults.CuStochast.DesignDeviation;
            probabilisticDefaults.CuDistribution = ConvertToDistributionType(defaults.CuStochast.DistributionType);
            probabilisticDefaults.CuVariationTotal = defaults.CuStochast.Variation;
            probabilisticDefaults.LimitValueBishopDistribution = ConvertToDistributionType(defaults.LimitValueBishopStochast.DistributionType);
            probabilisticDefaults.LimitValueBishopMean = defaults.LimitValueBishopStochast.Mean;
            probabilisticDefaults.LimitValueBishopStdDev = defaults.LimitValueBishopStochast.Deviation;
            probabilisticDefaults.LimitValueVanDistribution = ConvertToDistributionType(defaults.LimitValueVanStochast.DistributionType);
            probabilisticDefaults.LimitValueVanMean = defaults.LimitValueVanStochast.Mean;
            probabilisticDefaults.LimitValueVanStdDev = defaults.LimitValueVanStochast.Deviation;
            probabilisticDefaults.HydraulicPressureDesignPartial = defaults.HydraulicPressureStochast.DesignFactor;
            probabilisticDefaults.HydraulicPressureDesignStdDev = defaults.HydraulicPressureStochast.DesignDeviation;
            probabilisticDefaults.HydraulicPressureDistribution = ConvertToDistributionType(defaults.HydraulicPressureStochast.DistributionType);
            probabilisticDefaults.HydraulicPressureTotalStdDev = defaults.HydraulicPressureStochast.Deviation;
            probabilisticDefaults.PhiDesignPartial = defaults.FrictionAngleStochast.DesignFactor;
            probabilisticDefaults.PhiDesignStdDev = defaults.FrictionAngleStochast.DesignDeviation;
            probabilisticDefaults.PhiDistribution = ConvertToDistributionType(defaults.FrictionAngleStochast.DistributionType);
            probabilisticDefaults.PhiVariationTotal = defaults.FrictionAngleStochast.Variation;
            probabilisticDefaults.POPDesignPartial = defaults.POPStochast.DesignFactor;
            probabilisticDefaults.POPDesignStdDev = defaults.POPStochast.DesignDeviation;
            probabilisticDefaults.POPDistribution = ConvertToDistributionType(defaults.POPStochast.DistributionType);
            probabilisticDefaults.POPVariationTotal = defaults.POPStochast.Variation;
            probabilisticDefaults.RatioCuPcDesignPartial = defaults.RatioCuPcStochast.DesignFactor;
            probabilisticDefaults.RatioCuPcDesignStdDev = defaults.RatioCuPcStochast.DesignDeviation;
            probabilisticDefaults.RatioCuPcDistribution = ConvertToDistributionType(defaults.RatioCuPcStochast.DistributionType);
            probabilisticDefaults.RatioCuPcVariationTotal = defaults.RatioCuPcStochast.Variation;
            probabilisticDefaults.StressTableDesignPartial = defaults.StressTableStochast.DesignFactor;
            probabilisticDefaults.StressTableDesignStdDev = defaults.StressTableStochast.DesignDeviation;
            probabilisticDefaults.StressTableDistribution = ConvertToDistributionType(defaults.StressTableStochast.DistributionType);
            probabilisticDefaults.StressTableVariationTotal = defaults.StressTableStochast.Variation;


        }
        #endregion 'Soil'

        #region 'Waternet'
        /// <summary>
        /// Copies waternets (unit weight, external level, head lines and waternet lines) and then
        /// the external level frequency. Outside a reliability run with water data, only the
        /// current waternet is copied. Throws WaternetException for a null project or Geotechnics.
        /// </summary>
        public static void LoadWaternet(MStabProject project, ref TInterfaceData aStabilityObjects) {
            if (project == null) {
                throw new WaternetException("Empty project");
            }
            if (project.Geotechnics == null) {
                throw new WaternetException("Empty Waternet");
            }

            // Writes back into the project: with waternets present and none selected, the first
            // one becomes current.
            if (project.Geotechnics.Waternets.Count > 0 && project.Geotechnics.CurrentWaternet == null) {
                project.Geotechnics.CurrentWaternet = project.Geotechnics.Waternets[0];
            }

            // The full set is copied only when water data is used and the run is a reliability
            // analysis; otherwise one slot is made.
            bool doLoop = project.Geotechnics.UseWaterData && project.Stability.IsReliability;
            if (doLoop) {
                aStabilityObjects.Waternets = new TWaternet[project.Geotechnics.Waternets.Count];
            } else {
                aStabilityObjects.Waternets = new TWaternet[1];
            }

            for (int crt = 0; crt < project.Geotechnics.Waternets.Count; crt++) {
                Waternet waternet = project.Geotechnics.Waternets[crt];
                // In single-slot mode every waternet other than the current one is skipped.
                // Example: 3 waternets with the second as current give a one-element array filled
                // from the second. With no waternets at all the slot stays unfilled and
                // CurrentWaternet is not set.
                if (!doLoop && waternet != project.Geotechnics.CurrentWaternet) {
                    continue;
                }

                // Target slot: the waternet's own index when copying all, otherwise slot 0.
                int crtC = (doLoop) ? crt : 0;
                // Starts at -1 and changes only if a head line below is the waternet's phreatic
                // line, so -1 means no phreatic line among the selectable head lines.
                aStabilityObjects.Waternets[crtC].PhreaticLineNumber = -1;
                aStabilityObjects.Waternets[crtC].GammaWater = waternet.UnitWeight;
                aStabilityObjects.Waternets[crtC].ExternalWaterLevel = waternet.ExternalWaterLevel;
                aStabilityObjects.Waternets[crtC].WaternetName = waternet.Name;

                // Head lines are stored in PLLines in the order of SelectableHeadlines, and that
                // order is what PhreaticLineNumber and each waterline's PLLineNumber refer to.
                List<GeometryPointString> lines = waternet.SelectableHeadlines;
                aStabilityObjects.Waternets[crtC].PLLines = new TPoints[lines.Count][];
                for (int hl = 0; hl < lines.Count; hl++) {
                    aStabilityObjects.Waternets[crtC].PLLines[hl] = new TPoints[lines[hl].Points.Count];
                    if (lines[hl] == waternet.PhreaticLine) {
                        aStabilityObjects.Waternets[crtC].PhreaticLineNumber = hl;
                    }
                    for (int pnt = 0; pnt < lines[hl].Points.Count; pnt++) {
                        aStabilityObjects.Waternets[crtC].PLLines[hl][pnt].XCoor = lines[hl].Points[pnt].X;
                        aStabilityObjects.Waternets[crtC].PLLines[hl][pnt].ZCoor = lines[hl].Points[pnt].Z;
                    }
                }

                aStabilityObjects.Waternets[crtC].Waterlines = new TWaterLineRecord[waternet.WaternetLineList.Count];
                for (int wtl = 0; wtl < waternet.WaternetLineList.Count; wtl++) {
                    var line = waternet.WaternetLineList[wtl];
                    // A waterline without a head line gets -1. A head line that is not among the
                    // selectable ones also gives -1, through IndexOf.
                    if(line.HeadLine == null) {

                        aStabilityObjects.Waternets[crtC].Waterlines[wtl].PLLineNumber = -1;
                    }
                    else {
                        aStabilityObjects.Waternets[crtC].Waterlines[wtl].PLLineNumber = lines.IndexOf(line.HeadLine);
                    }

                    aStabilityObjects.Waternets[crtC].Waterlines[wtl].Waterline = new TPoints[(waternet.WaternetLineList[wtl].Points.Count)];
                    for (int pnt = 0; pnt < waternet.WaternetLineList[wtl].Points.Count; pnt++) {
                        aStabilityObjects.Waternets[crtC].Waterlines[wtl].Waterline[pnt].XCoor = waternet.WaternetLineList[wtl].Points[pnt].X;
                        aStabilityObjects.Waternets[crtC].Waterlines[wtl].Waterline[pnt].ZCoor = waternet.WaternetLineList[wtl].Points[pnt].Z;
                    }
                }

                // The record's CurrentWaternet points at the slot filled from the project's
                // current waternet.
                if (waternet == project.Geotechnics.CurrentWaternet) {
                    aStabilityObjects.CurrentWaternet = aStabilityObjects.Waternets[crtC];
                }
            }


            // LoadWaternet and Frequency levels are independent in MStab
            TExternalLevelFrequency levelFrequency = new TExternalLevelFrequency();

            // Design level and decimation height are copied as they are.
            levelFrequency.DesignLevel = project.Geotechnics.DesignLevel;
            levelFrequency.DecimationHeigth = project.Geotechnics.DecimateHeight;
            // Maps the four exceedance frequencies from 1 in 10 up to 1 in 10000 years; any other
            // value leaves the frequency as the new object was constructed.
            switch (project.Geotechnics.ExceedingFrequency) {
                case ExeedingFrequency.Frequency1on10Years: {
                        levelFrequency.ExceedingFrequency = TExceedingFrequencySet.ex1on10;
                        break;
                    }

                case ExeedingFrequency.Frequency1on100Years: {
                        levelFrequency.ExceedingFrequency = TExceedingFrequencySet.ex1on100;
                        break;
                    }

                case ExeedingFrequency.Frequency1on1000Years: {
                        levelFrequency.ExceedingFrequency = TExceedingFrequencySet.ex1on1000;
                        break;
                    }

                case ExeedingFrequency.Frequency1on10000Years: {
                        levelFrequency.ExceedingFrequency = TExceedingFrequencySet.ex1on10000;
                        break;
                    }
            }
            aStabilityObjects.ExternallevelFrequency = levelFrequency;
        }
        #endregion 'Waternet'

    }
}
