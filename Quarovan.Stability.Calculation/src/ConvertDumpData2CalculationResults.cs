/*
 * Turns the raw dump of a stability calculation into a SlidingModel. Convert checks which result
 * lists in the dump are non-empty and runs one converter per kind: minimum circles, centre-point
 * circles, Spencer planes, uplift dual circles and horizontal balance planes. Each converter
 * appends zones or curves to the model. The zone converters copy their slices through
 * GetSliceResult, which sets the corner coordinates and then the soil and stress values of each
 * slice. Rest and safe profiles are rebuilt from the dump, and probabilistic results are added
 * last, using the soil profile only to name layers in consolidation factors.
 */
using System.Collections.Generic;
using System;

using Quarovan.Geometry;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Language;

using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.WTIStability;

using Quarovan.Stability.Calculation.Inner;
using Quarovan.Stability.Calculation;

namespace Quarovan.Stability.Calculation
{
    /// <summary>
    /// Thrown when there is no dump to convert; the protected constructor supports rebuilding it
    /// from serialized data.
    /// </summary>
    [Serializable]
    public class MStabCalculationResultsException : Exception
    {
        public MStabCalculationResultsException() { }
        public MStabCalculationResultsException(string message) : base(message) { }
        public MStabCalculationResultsException(string message, Exception inner) : base(message, inner) { }
        protected MStabCalculationResultsException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }

    internal static class ConvertDumpData2CalculationResults
    {
        /// <summary>
        /// Zones are appended in a fixed order: circles, then Spencer planes, then uplift, then
        /// horizontal balance. A caller reading SafetyZones by position sees that order.
        /// Centre-point circles go to SlidingCurves instead.
        /// </summary>
        public static SlidingModel Convert(TDump dumpdata, SoilProfile2D soilProfile)
        {
            if (dumpdata == null)
            {
                throw new MStabCalculationResultsException("dumpdata object not instantiated");
            }
                
            SlidingModel slidingModel = new SlidingModel();

            if (dumpdata.Circles.Count > 0)
            {
                GetMinimumCircleResult(dumpdata, slidingModel.SafetyZones);
            }

            if (dumpdata.CentrePoints.Count > 0)
            {
                GetSlidingCircles(dumpdata, slidingModel);
            }

            if (dumpdata.SpencerPlanes.Count > 0)
            {
                GetMinimumSpencerResult(dumpdata, slidingModel.SafetyZones);
            }

            if (dumpdata.UpliftCircles.Count > 0)
            {
                GetUpliftResult(dumpdata, slidingModel.SafetyZones);
            }

            if (dumpdata.Horizontalbalance.Count > 0)
            {
                GetHorizontalBalanceResult(dumpdata, slidingModel.SafetyZones);
            }
            
            // Restprofile
            slidingModel.RestProfile.Points.Clear();
            // Dump coordinates are two-dimensional. XCoor becomes X, YCoor becomes the third (Z)
            // coordinate, and Y is fixed at 0. Clearing first ensures the profile holds only dump
            // points.
            foreach (TRestProfileRec restprofiel in dumpdata.RestProfile)
            {
                slidingModel.RestProfile.Points.Add(new GeometryPoint(restprofiel.XCoor, 0, restprofiel.YCoor));
            }
            // Sorting uses GeometryPoint's own comparison, so the profile order does not depend on
            // the dump order.
            slidingModel.RestProfile.Points.Sort();

            // Safeprofile
            slidingModel.SafeProfile.Points.Clear();
            // Built the same way as the rest profile, from the dump's safe profile records.
            foreach (TRestProfileRec safeprofiel in dumpdata.SafeProfile)
            {
                slidingModel.SafeProfile.Points.Add(new GeometryPoint(safeprofiel.XCoor, 0, safeprofiel.YCoor));
            }
            slidingModel.SafeProfile.Points.Sort();

            //Reliability results
            if (dumpdata.ProbResults.Count > 0)
            {
                GetProbabilisticResults(dumpdata, slidingModel.ProbabilisticResults, soilProfile);
            }


            return slidingModel;
        }

        /// <summary>
        /// Replaces the list contents with one result per dump entry, in dump order. Influence
        /// factors come from three sources: soil contributions, degree of consolidation and the
        /// model factor.
        /// </summary>
        private static void GetProbabilisticResults(TDump dumpdata, List<ProbabilisticResult> results, SoilProfile2D soilProfile)
        {
            results.Clear();
            for (int i = 0; i < dumpdata.ProbResults.Count; i++)
            {
                ProbabilisticResult prob = new ProbabilisticResult();
                prob.Beta = dumpdata.ProbResults[i].beta;
                prob.Failure = dumpdata.ProbResults[i].Faalkans;
                prob.WaterLevel = dumpdata.ProbResults[i].WaterLevel;
                prob.WaterLevelName = dumpdata.ProbResults[i].WaterlevelName;

                foreach (var sigmaSoil in dumpdata.ProbResults[i].SoilContributions)
                {
                    // Soils without an indication array, and indications without a name,
                    // contribute nothing.
                    if (sigmaSoil.IndicationArray != null)
                    {
                        foreach (var sigmaIndication in sigmaSoil.IndicationArray)
                        {
                            if (sigmaIndication.ContributionName != null)
                            {
                                // Example: soil Clay with contribution Cohesion gives the key
                                // "Clay Cohesion". If that key is already present, the first value
                                // is kept and later ones are dropped.
                                var key = sigmaSoil.SoilName + " " + sigmaIndication.ContributionName;
                                if (!prob.InfluenceFactors.ContainsKey(key))
                                {
                                    prob.InfluenceFactors.Add(key, sigmaIndication.ContributionValue);
                                }
                            }

                        }
                    }
                }

                foreach (var degreeofConsolidation in dumpdata.ProbResults[i].DegreeofConsolidation)
                {
                    // Contributions within 1e-8 of zero are left out.
                    if (Math.Abs(degreeofConsolidation.ContributionValue) > 1e-8)
                    {
                        // FromLayer and InLayer are indices into the soil profile's surfaces,
                        // which is why the profile is passed in.
                        var fromlayername = soilProfile.Surfaces[degreeofConsolidation.FromLayer].Name;
                        var inlayername = soilProfile.Surfaces[degreeofConsolidation.InLayer].Name;
                        // The key is the translated label followed by the two layer names joined
                        // by an arrow, for example "label Clay->Peat" for layers Clay and Peat.
                        var key = LocalizationManager.GetTranslatedText(typeof(DegreeofConsolidationMatrix), "DegreeOfConsolidation") + " " + fromlayername + "->" + inlayername;
                        if (!prob.InfluenceFactors.ContainsKey(key))
                        {
                            prob.InfluenceFactors.Add(key, degreeofConsolidation.ContributionValue);
                        }
                    }
                }

                // The model factor uses its own name as key and, like the consolidation factors,
                // is skipped when it is within 1e-8 of zero.
                if (Math.Abs(dumpdata.ProbResults[i].ModelFactor.ContributionValue) > 1e-8)
                {
                    prob.InfluenceFactors.Add(dumpdata.ProbResults[i].ModelFactor.ContributionName, dumpdata.ProbResults[i].ModelFactor.ContributionValue);
                }

                results.Add(prob);
            }
            
        }
        

        /// <summary>
        /// Adds one circle per centre point that has a result. These circles go to SlidingCurves,
        /// not to the safety zones, and carry no slices.
        /// </summary>
        private static void GetSlidingCircles(TDump dumpdata, SlidingModel slipModel)
        {
            for (int i = 0; i < dumpdata.CentrePoints.Count; i++)
            {
                SlidingCircle circle = new SlidingCircle();
                
                if (dumpdata.CentrePoints[i].MinFactor != 1001)
                {
                    // Called before the radius and factor are read, so that RadMinFactor and
                    // MinFactor hold the minimum for this centre point.
                    dumpdata.CentrePoints[i].DetermineMinimumSafetyFactor();
                    circle.Radius = dumpdata.CentrePoints[i].RadMinFactor;
                    circle.Center.X = dumpdata.CentrePoints[i].XMid;
                    circle.Center.Y = dumpdata.CentrePoints[i].ZMid;
                    circle.SafetyFactor = dumpdata.CentrePoints[i].MinFactor;
                    circle.Slices.Clear();
                    // Circles whose factor is 9999 or more are built but not added to the model.
                    if (circle.SafetyFactor < 9999)
                    {
                        slipModel.SlidingCurves.Add(circle);
                    }
                }
            }

        }

        private static void GetMinimumSpencerResult(TDump dumpdata, List<Zone> safetyZones)
        {
            // One zone per Spencer plane; the zone id is the dump's zone number, and the slices
            // come from the plane itself.
            for (int i = 0; i < dumpdata.SpencerPlanes.Count; i++)
            {
                Zone zone = new Zone();
                SlidingPlane spencerplane = new SlidingPlane();

                spencerplane.SafetyFactor = dumpdata.SpencerPlanes[i].StabilityFactor;

                GetSliceResult(dumpdata.SpencerPlanes[i].GetSlices(), spencerplane);

                zone.ZoneId = dumpdata.SpencerPlanes[i].ZoneNr;
                zone.MinimumSafetyCurve = spencerplane;
                // Every zone built here gets the dump's SubZones value.
                zone.SubZones = dumpdata.SubZones;
                safetyZones.Add(zone);
            }
        }

        private static void GetHorizontalBalanceResult(TDump dumpdata, List<Zone> safetyZones)
        {
            // Unlike the other converters, zone ids here are positional and 1-based: the first
            // balance becomes zone 1, the second zone 2.
            for (int i = 0; i < dumpdata.Horizontalbalance.Count; i++)
            {
                Zone zone = new Zone();
                SlidingHorizontalPlane horizontalplane = new SlidingHorizontalPlane();
                // The factor is the balance's MinStability, while position and forces are taken
                // from the first entry of AllResults.
                horizontalplane.SafetyFactor = dumpdata.Horizontalbalance[i].MinStability;
                TSingleHorizontalBalanceResult mStabResult = dumpdata.Horizontalbalance[i].AllResults[0];
                horizontalplane.XLeft = mStabResult.XLeft;
                horizontalplane.XRight = mStabResult.XRight;
                horizontalplane.Z = mStabResult.ZTangent;
                
                horizontalplane.HorizontalForceLeft = mStabResult.HorizontalForceleft;
                horizontalplane.HorizontalForceRight = mStabResult.HorizontalForceRight;
                horizontalplane.ResistingForce = mStabResult.Resisting;

                GetSliceResult(dumpdata.Horizontalbalance[i].Slices, horizontalplane);
                zone.ZoneId = i + 1;
                zone.MinimumSafetyCurve = horizontalplane;
                zone.SubZones = dumpdata.SubZones;
                safetyZones.Add(zone);
            }
        }

        /// <summary>
        /// Builds one dual-circle zone per uplift circle. Radius maps to the active radius, and the
        /// passive centre and radius come from the passive fields.
        /// Both circles touch the tangent line, so it lies the active radius below the active centre.
        /// </summary>
        private static void GetUpliftResult(TDump dumpdata, List<Zone> safetyZones)
        {
            for (int i = 0; i < dumpdata.UpliftCircles.Count; i++)
            {
                Zone zone = new Zone();

                // Example: an active centre at z = 5 with radius 8 gives TangentLine = 5 - 8 = -3.
                SlidingDualCircle upliftcircle = new SlidingDualCircle()
                {
                    SafetyFactor = dumpdata.UpliftCircles[i].StabilityFactor,
                    ActiveCircle = new Point2D(dumpdata.UpliftCircles[i].XCenterPoint, dumpdata.UpliftCircles[i].ZCenterPoint),
                    PassiveCircle = new Point2D(dumpdata.UpliftCircles[i].XPassiveCentre, dumpdata.UpliftCircles[i].ZPassiveCentre),
                    TangentLine = dumpdata.UpliftCircles[i].ZCenterPoint - dumpdata.UpliftCircles[i].Radius,
                    ActiveForce0 = dumpdata.UpliftCircles[i].ActiveForce0,
                    PassiveForce0 = dumpdata.UpliftCircles[i].PassiveForce0,
                    HorizontalForce0 = dumpdata.UpliftCircles[i].HorizontalForce0,
                    ActiveForce = dumpdata.UpliftCircles[i].ActiveForce,
                    PassiveForce = dumpdata.UpliftCircles[i].PassiveForce,
                    HorizontalForce = dumpdata.UpliftCircles[i].HorizontalForce,
                    DrivingMomentActive = dumpdata.UpliftCircles[i].ActiveDMoment,
                    ResistingMomentActive = dumpdata.UpliftCircles[i].ActiveRMoment,
                    DrivingMomentPassive = dumpdata.UpliftCircles[i].PassiveDMoment,
                    ResistingMomentPassive = dumpdata.UpliftCircles[i].PassiveRMoment,
                    PassiveRadius = dumpdata.UpliftCircles[i].PassiveRadius,
                    ActiveRadius = dumpdata.UpliftCircles[i].Radius

                };

                GetSliceResult(dumpdata.UpliftCircles[i].GetSlices(), upliftcircle);
                zone.ZoneId = dumpdata.UpliftCircles[i].ZoneNr;
                zone.MinimumSafetyCurve = upliftcircle;
                zone.SubZones = dumpdata.SubZones;
                safetyZones.Add(zone);
            }
        }

        /// <summary>
        /// Builds one zone per circle that has a result, copying the radius, centre, safety factor
        /// and the moment breakdown, then the geotextile and slice results.
        /// </summary>
        private static void GetMinimumCircleResult(TDump dumpdata, List<Zone> safetyZones)
        {
            for (int i = 0; i < dumpdata.Circles.Count; i++)
            {
                if (dumpdata.Circles[i].StabilityFactor != 1001) //noresults
                {
                    Zone zone = new Zone();

                    // The nested initializer for Center sets X and Y on the point object the
                    // circle already holds rather than assigning a new point.
                    SlidingCircle circle = new SlidingCircle()
                    {
                        Radius = dumpdata.Circles[i].Radius,
                        Center = { X = dumpdata.Circles[i].XCenterPoint, Y = dumpdata.Circles[i].ZCenterPoint },
                        SafetyFactor = dumpdata.Circles[i].StabilityFactor,
                        DrivingMoment = dumpdata.Circles[i].DrivingMoment,
                        EndSectionMoment = dumpdata.Circles[i].EndsectionMom,
                        HorizontalQuakeMoment = dumpdata.Circles[i].HorQuakeMom,
                        LoadMoment = dumpdata.Circles[i].LoadMoment,
                        NailMoment = dumpdata.Circles[i].NailMoment,
                        ResistingMoment = dumpdata.Circles[i].ResistingMom,
                        ResistingMomentUniterated = dumpdata.Circles[i].ResistingMomUniterated,
                        SoilMoment = dumpdata.Circles[i].SoilMoment,
                        TextileMoment = dumpdata.Circles[i].TextileMoment,
                        WaterMoment = dumpdata.Circles[i].Watermoment
                    };

                    GetGeotextileResults(dumpdata.Circles[i].GeotextileResults, circle);

                    GetSliceResult(dumpdata.Circles[i].GetSlices(), circle);

                    // When probabilistic results exist, the zone is named after the water level of
                    // the result at the same index as the circle.
                    if (dumpdata.ProbResults.Count > 0)
                    {
                        zone.Name = dumpdata.ProbResults[i].WaterlevelName;
                    }
                    
                    zone.ZoneId = dumpdata.Circles[i].ZoneNr;
                    zone.MinimumSafetyCurve = circle;
                    zone.SubZones = dumpdata.SubZones;
                    safetyZones.Add(zone);
                }
            }
        }

        /// <summary>
        /// Appends one result per geotextile, copying its moment, mobilized tensile strength and
        /// embedding length.
        /// </summary>
        private static void GetGeotextileResults(List<TGeotextiles> geotextileResults, SlidingCurve slidingCurve)
        {
            foreach (var geoTextileResult in geotextileResults)
            {
                GeotextileResults result = new GeotextileResults();

                result.ResistingMoment = geoTextileResult.Moment;
                result.MobilizedTensile = geoTextileResult.MobilizedEmbTensileStr;
                result.EmbeddingLength = geoTextileResult.EmbeddingLength;

                // With two or more intersection points, the first two are used. With exactly one,
                // only the first is set and the second intersection keeps its default.
                if (geoTextileResult.IntersectionPoints.Count > 1)
                {
                    result.IntersectionX = geoTextileResult.IntersectionPoints[0].XCoor;
                    result.IntersectionZ = geoTextileResult.IntersectionPoints[0].ZCoor;
                    result.Intersection2X = geoTextileResult.IntersectionPoints[1].XCoor;
                    result.Intersection2Z = geoTextileResult.IntersectionPoints[1].ZCoor;
                }
                else
                {
                    result.IntersectionX = geoTextileResult.IntersectionPoints[0].XCoor;
                    result.IntersectionZ = geoTextileResult.IntersectionPoints[0].ZCoor;
                }
                slidingCurve.GeotextileResults.Add(result);
            }
        }

        /// <summary>
        /// A null slice array leaves the curve's slices unchanged. Otherwise slices are appended,
        /// each with Index equal to its 0-based position in the array.
        /// </summary>
        private static void GetSliceResult(Tslice[] calculationSlice, SlidingCurve slidingCurve)
        {
            if (calculationSlice!=null)
            {
                for (int i = 0; i < calculationSlice.Length; i++)
                {
                    Slice slice = new Slice()
                    {
                        Index = i
                    };
                    SetSliceOrientation(calculationSlice, i, slice);
                    SetSliceProperties(calculationSlice, i, slice);
                    slidingCurve.Slices.Add(slice);
                }
            }
        }
        
        /// <summary>
        /// Copies the per-slice soil, stress, pore pressure and force values one to one; cohesion
        /// and phi are the values at the slice bottom.
        /// </summary>
        private static void SetSliceProperties(Tslice[] calculationSlice, int sliceIndex, Slice resultSlice)
        {
            resultSlice.Cohesion = calculationSlice[sliceIndex].CohBottom;
            resultSlice.Phi = calculationSlice[sliceIndex].PhiBottom;
            resultSlice.ShearStress = calculationSlice[sliceIndex].ShearStress;
            resultSlice.TotalPorePressure = calculationSlice[sliceIndex].TotalPore;
            resultSlice.Weight = calculationSlice[sliceIndex].Weight;
            resultSlice.EffectiveStress = calculationSlice[sliceIndex].EffectiveStress;
            resultSlice.TotalStress = calculationSlice[sliceIndex].TotalStress;
            resultSlice.HydrostaticPorePressure = calculationSlice[sliceIndex].HydrostaticPore;
            resultSlice.PiezometricPorePressure = calculationSlice[sliceIndex].PnLinePore;
            resultSlice.DegreeofConsolidationPorePressure = calculationSlice[sliceIndex].AanpasPore;
            resultSlice.ExcessPorePressure = calculationSlice[sliceIndex].ExcessPore;
            resultSlice.VPoreOnSurface = calculationSlice[sliceIndex].VPoreOnSurface;
            resultSlice.HPoreOnSurface = calculationSlice[sliceIndex].HPoreOnSurface;
            resultSlice.PoreOnSurface = calculationSlice[sliceIndex].PoreOnSurface;
            resultSlice.ExternalLoad = calculationSlice[sliceIndex].ExternalLoad;
            resultSlice.SigmaSoilQuake = calculationSlice[sliceIndex].SigmaSoilQuake;
            resultSlice.NormalStress = calculationSlice[sliceIndex].NormalStress;
            resultSlice.LeftForce = calculationSlice[sliceIndex].LeftForce;
            resultSlice.RightForce = calculationSlice[sliceIndex].RightForce;
            resultSlice.LeftForceAngle = calculationSlice[sliceIndex].LeftForceAngle;
            resultSlice.RightForceAngle = calculationSlice[sliceIndex].RightForceAngle;

        }

        /// <summary>
        /// Slices have vertical sides: both left corners use xLeft and both right corners use
        /// xRight, while the Z values go into Y. Example: xLeft 2, ZTopLeft 5 and ZBottomLeft 1
        /// give TopLeft (2, 5) and BottomLeft (2, 1).
        /// </summary>
        private static void SetSliceOrientation(Tslice[] calculationSlice, int sliceIndex, Slice resultSlice)
        {
            resultSlice.TopLeft.X = calculationSlice[sliceIndex].xLeft;
            resultSlice.TopLeft.Y = calculationSlice[sliceIndex].ZTopLeft;

            resultSlice.TopRight.X = calculationSlice[sliceIndex].xRight;
            resultSlice.TopRight.Y = calculationSlice[sliceIndex].ZTopRight;

            resultSlice.BottomLeft.X = calculationSlice[sliceIndex].xLeft;
            resultSlice.BottomLeft.Y = calculationSlice[sliceIndex].ZBottomLeft;

            resultSlice.BottomRight.X = calculationSlice[sliceIndex].xRight;
            resultSlice.BottomRight.Y = calculationSlice[sliceIndex].ZBottomRight;
           
        }
    }
}
