// Stands in for the records of the classic calculation engine: plain data, as 006 fills and reads them.
using System.Collections.Generic;
using Quarovan.Geotechnics;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Calculation.Inner
{
    public enum TMatStrengthTypeSet
    {
        ctUndefined,
        ctCPhiSoil,
        ctCuConstant,
        ctCuRelative,
        ctCu,
        ctStressState,
        ctUplift
    }

    public enum TProbInputValuesSet
    {
        pvNone,
        pvDeviation,
        pvDesignValue
    }

    public enum TSoilTypeSet
    {
        tfUndefined,
        tfSand,
        tfClay,
        tfGravelyClay,
        tfPeat
    }

    public enum TDistributionTypeSet
    {
        dtDeterministic,
        dtNormal,
        dtLogNormal,
        dtProbabilistic,
        dtTruncated
    }

    public enum TExceedingFrequencySet
    {
        ex1on10,
        ex1on100,
        ex1on1000,
        ex1on10000
    }

    /// <summary>
    /// A point in the x-z plane of the cross-section.
    /// </summary>
    public struct TPoints
    {
        public double XCoor;
        public double ZCoor;

        public TPoints(double xCoor, double zCoor)
        {
            XCoor = xCoor;
            ZCoor = zCoor;
        }
    }

    /// <summary>
    /// A soil layer: its material (a position in the soil records) and its outline.
    /// </summary>
    public struct TLayerRecord
    {
        public int MaterialNumber;
        public int NumberOfLayerPoints;
        public List<TPoints> Layerpoints;
    }

    /// <summary>
    /// A waternet line with the number of the head line (in PLLines) that gives its head.
    /// </summary>
    public struct TWaterLineRecord
    {
        public int PLLineNumber;
        public TPoints[] Waterline;
    }

    public struct TWaternet
    {
        public string WaternetName;
        public double GammaWater;
        public double ExternalWaterLevel;
        public int PhreaticLineNumber;
        public TPoints[][] PLLines;
        public TWaterLineRecord[] Waterlines;
    }

    public class TExternalLevelFrequency
    {
        public double DesignLevel;
        public double DecimationHeigth;
        public TExceedingFrequencySet ExceedingFrequency;
    }

    public struct TCalculationOptions
    {
        public bool UseEndBearing;
        public double StartValueSafetyFactor;
        public double SectionLength;
        public int StriveSlice;
        public bool IsGridMoved;
        public double SlipPlaneMinDepth;
        public double SlipplaneMinLength;
        public int NumberOfAutogridMoves;
        public bool GeneticAlgorithm;
        public ProbabilisticCalculationType ProbabilisticCalculationType;
    }

    public struct TModelData
    {
        public bool HasGlobalMeasurements;
        public bool HasZonePlot;
        public ModelOptions CalcType;
        public TMatStrengthTypeSet DefaultStrength;
        public bool IsProbabilistic;
        public bool LeftSideIsActive;
        public TProbInputValuesSet DefaultInputValues;
    }

    /// <summary>
    /// The slip circle grid and tangent lines; the Passive fields hold the second grid of Uplift-Van.
    /// </summary>
    public struct TSlipCircleData
    {
        public double XFixed;
        public double Zfixed;
        public bool UseFixedpoint;
        public double TopTangentZ;
        public double BottomTangentZ;
        public int TangentIntervalCount;
        public double XLeftCenterPoint;
        public double XRightCenterPoint;
        public int XIntervalCount;
        public double ZBottomCenterPoint;
        public double ZTopCenterPoint;
        public int ZIntervalCount;
        public double XLeftCenterPointPassive;
        public double XRightCenterPointPassive;
        public int XIntervalCountPassive;
        public double ZBottomCenterPointPassive;
        public double ZTopCenterPointPassive;
        public int ZIntervalCountPassive;
    }

    public struct TSpencerPlaneData
    {
        public int NumberofIntervals;
        public TPoints[] BottomLine;
        public TPoints[] Topline;
    }

    public struct THorizontalbalanceData
    {
        public int NumberOfIntervalOnZ;
        public double XCoorMin;
        public double XCoormax;
        public double ZCoorMin;
        public double ZCoorTop;
    }

    public struct TZoneData
    {
        public double SafetyZone1a;
        public double SafetyZone1b;
        public double SafetyZone2a;
        public double SafetyZone2b;
        public double SafetyZone3a;
        public double SafetyZone3b;
        public double DikeTableHeight;
        public StabilityCalculationSide StabilitySide;
        public bool StandardOvertopping;
        public double XMHWInfluence;
        public double YMHWInfluence;
        public double XRoadLeft;
        public double XRoadRight;
        public double RemoldingReductionFactor;
        public double SchematizationReductionFactor;
        public bool IsDOVCalculation;
        public double XStartDOV;
        public double YStartDOV;
        public double XSafeprofileStart;
        public double XStart;
    }

    public struct TEarthquakeData
    {
        public double FreeWaterFactor;
        public double HorizontalFactor;
        public double VerticalFactor;
        public double[] DegreeOfConsolidation;
    }

    /// <summary>
    /// A line that slip planes may not cross.
    /// </summary>
    public class TForbiddenLine
    {
        public string ForbiddenLineName;
        public List<TPoints> Points = new List<TPoints>();

        public void Addpoint(double xCoor, double zCoor)
        {
            Points.Add(new TPoints(xCoor, zCoor));
        }
    }

    /// <summary>
    /// A table of shear stress against normal stress; the setters grow the table to the index given.
    /// </summary>
    public class TStressTable
    {
        public string StressTableName;
        public int NTests;
        public int NPoints;
        public List<double> Sigma = new List<double>();
        public List<double> Tau = new List<double>();
        public List<double> TauAverage = new List<double>();
        public List<double> TauKarakteristik = new List<double>();

        public void SetSigma(int index, double value)
        {
            Set(Sigma, index, value);
        }

        public void SetTau(int index, double value)
        {
            Set(Tau, index, value);
        }

        public void SetTauAverage(int index, double value)
        {
            Set(TauAverage, index, value);
        }

        public void SetTauKarakteristik(int index, double value)
        {
            Set(TauKarakteristik, index, value);
        }

        internal static void Set(List<double> values, int index, double value)
        {
            while (values.Count <= index)
            {
                values.Add(0);
            }
            values[index] = value;
        }
    }

    /// <summary>
    /// Stress of a nail against the distance along it.
    /// </summary>
    public class TShearStressTable
    {
        public int NPoints;
        public List<double> Sigma = new List<double>();
        public List<double> Distance = new List<double>();

        public void SetSigma(int index, double value)
        {
            TStressTable.Set(Sigma, index, value);
        }

        public void SetDistance(int index, double value)
        {
            TStressTable.Set(Distance, index, value);
        }
    }

    /// <summary>
    /// Lateral stress of a nail against the distance along it.
    /// </summary>
    public class TLateralStressTable : TShearStressTable
    {
    }

    /// <summary>
    /// One soil with its strength, its stochastic values and its stress tables.
    /// </summary>
    public class TStabSoilData
    {
        public string Name;
        public double GamDry;
        public double GamWet;
        public TMatStrengthTypeSet MaterialStrength;
        public TProbInputValuesSet ProbInputValues;
        public double Cohesion;
        public double Phi;
        public double RatioCuPc;
        public double RatioCuPcPassive;
        public double RatioCuPcActive;
        public double POP;
        public double CuTop;
        public double CuActiveTop;
        public double CuPassiveTop;
        public double CuBottom;
        public double CuActiveBottom;
        public double CuPassiveBottom;
        public double CuGradient;
        public double PorePressureFactor;
        public double ExcessPorePressure;
        public double RestSlope;
        public double RRatio;
        public double FormReferencePn;
        public double StdCohesion;
        public double StdCu;
        public double StdCuGradient;
        public double StdCuTop;
        public double StdPn;
        public double StdPhi;
        public double StdPOP;
        public double StdRatioCuPc;
        public double StdRatioCuPcActive;
        public double StdRatioCuPcPassive;
        public double StdRRatio;
        public TDistributionTypeSet DistCohesion;
        public TDistributionTypeSet DistCu;
        public TDistributionTypeSet DistCuGradient;
        public TDistributionTypeSet DistCuTop;
        public TDistributionTypeSet DistPhi;
        public TDistributionTypeSet DistPn;
        public TDistributionTypeSet DistPOP;
        public TDistributionTypeSet DistRatioCuPc;
        public TDistributionTypeSet DistRatioCuPcActive;
        public TDistributionTypeSet DistRatioCuPcPassive;
        public TDistributionTypeSet DistRRatio;
        public TDistributionTypeSet DistStressTable;
        public TSoilTypeSet SoilType;
        public double DesignStdPOP;
        public double DesignStdCohesion;
        public double DesignStdPhi;
        public double DesignStdCu;
        public double DesignStdRatioCuPc;
        public double DesignStdRRatio;
        public double DesignPartialPOP;
        public double DesignPartialCohesion;
        public double DesignPartialPhi;
        public double DesignPartialCu;
        public double DesignPartialRatioCuPc;
        public double DesignPartialRRatio;
        public bool UseProbDefaults;
        public int SoilGroup;
        public int StressTableNr = -1;
        public TStressTable StressTable;
        public int BondStressTableNr = -1;
        public TStressTable BondStressTable;
    }

    /// <summary>
    /// Default distributions and design values of the soil parameters.
    /// </summary>
    public class TProbabilisticDefaults
    {
        public double CohesionDesignPartial;
        public double CohesionDesignStdDev;
        public TDistributionTypeSet CohesionDistribution;
        public double CohesionVariationTotal;
        public double CompressionRatioDesignPartial;
        public double CompressionRatioDesignStdDev;
        public TDistributionTypeSet CompressionRatioDistribution;
        public double CompressionRatioVariationTotal;
        public double ConsolidationCoefDesignPartial;
        public double ConsolidationCoefDesignStdDev;
        public TDistributionTypeSet ConsolidationCoefDistribution;
        public double ConsolidationCoefTotalStdDev;
        public double CuDesignPartial;
        public double CuDesignStdDev;
        public TDistributionTypeSet CuDistribution;
        public double CuVariationTotal;
        public TDistributionTypeSet LimitValueBishopDistribution;
        public double LimitValueBishopMean;
        public double LimitValueBishopStdDev;
        public TDistributionTypeSet LimitValueVanDistribution;
        public double LimitValueVanMean;
        public double LimitValueVanStdDev;
        public double HydraulicPressureDesignPartial;
        public double HydraulicPressureDesignStdDev;
        public TDistributionTypeSet HydraulicPressureDistribution;
        public double HydraulicPressureTotalStdDev;
        public double PhiDesignPartial;
        public double PhiDesignStdDev;
        public TDistributionTypeSet PhiDistribution;
        public double PhiVariationTotal;
        public double POPDesignPartial;
        public double POPDesignStdDev;
        public TDistributionTypeSet POPDistribution;
        public double POPVariationTotal;
        public double RatioCuPcDesignPartial;
        public double RatioCuPcDesignStdDev;
        public TDistributionTypeSet RatioCuPcDistribution;
        public double RatioCuPcVariationTotal;
        public double StressTableDesignPartial;
        public double StressTableDesignStdDev;
        public TDistributionTypeSet StressTableDistribution;
        public double StressTableVariationTotal;
    }

    /// <summary>
    /// A geotextile as input (name, strength, end points) and as result (moment, mobilized strength,
    /// embedding length and the points where the slip plane crosses it).
    /// </summary>
    public class TGeotextiles
    {
        public string TextileName;
        public double ETS;
        public double LengthOfReductionZone;
        public List<TPoints> Points = new List<TPoints>();
        public double Moment;
        public double MobilizedEmbTensileStr;
        public double EmbeddingLength;
        public List<TPoints> IntersectionPoints = new List<TPoints>();

        public void Addpoint(double xCoor, double zCoor)
        {
            Points.Add(new TPoints(xCoor, zCoor));
        }
    }

    public class TUniformLoad
    {
        public string UniformLoadName;
        public UniformLoad.LoadTypeEnum LoadType;
        public double DistributionAngle;
        public double Magnitude;
        public double Xstart;
        public double Xend;
    }

    public class TLineLoad
    {
        public string LineLoadName;
        public double DirectionAngle;
        public double DistributionAngle;
        public double Magnitude;
        public double X;
        public double Z;
    }

    /// <summary>
    /// A tree on the slope: its wind force works on the soil through two uniform loads (loading and
    /// unloading) and one line load, which CreateLoads makes. The stand-in makes the three records
    /// but derives no load values: that belongs to the classic engine.
    /// </summary>
    public class TTreeOnSlope
    {
        public double AngleOfDistribution;
        public double WindForce;
        public double XCoordinate;
        public double ZCoordinate;
        public double WidthOfRootZone;
        public TPoints[] SurfaceLine;
        public bool IsUsed;
        public TUniformLoad UniformLoading;
        public TUniformLoad UniformUnLoading;
        public TLineLoad LineLoad;

        public void CreateLoads()
        {
            UniformLoading = new TUniformLoad { UniformLoadName = "Tree loading" };
            UniformUnLoading = new TUniformLoad { UniformLoadName = "Tree unloading" };
            LineLoad = new TLineLoad { LineLoadName = "Tree", X = XCoordinate, Z = ZCoordinate };
        }
    }

    /// <summary>
    /// A soil nail of the given interface data.
    /// </summary>
    public class TNail
    {
        private readonly TInterfaceData data;

        public TNail(TInterfaceData data)
        {
            this.data = data;
        }

        public string NailName;
        public double DirectionAngle;
        public double HorizontalSpacing;
        public double Length;
        public double CriticalAngle;
        public double DiameterNail;
        public double DiameterGrout;
        public double YieldForce;
        public double PlasticMoment;
        public double BendingStiffness;
        public bool IsFacingUsed;
        public double X;
        public double Y;
        public bool UseShearstressTable;
        public bool UseLateralStressTable;
        public double MaxPullForce;
        public double MaxMom;
        public double EI;
        public TShearStressTable ShearStressTable;
        public TLateralStressTable LateralStressCurves;
    }

    /// <summary>
    /// A slice of a slip plane with its corners, strength, stresses and forces.
    /// </summary>
    public class Tslice
    {
        public double xLeft;
        public double xRight;
        public double ZTopLeft;
        public double ZTopRight;
        public double ZBottomLeft;
        public double ZBottomRight;
        public double CohBottom;
        public double PhiBottom;
        public double ShearStress;
        public double TotalPore;
        public double Weight;
        public double EffectiveStress;
        public double TotalStress;
        public double HydrostaticPore;
        public double PnLinePore;
        public double AanpasPore;
        public double ExcessPore;
        public double VPoreOnSurface;
        public double HPoreOnSurface;
        public double PoreOnSurface;
        public double ExternalLoad;
        public double SigmaSoilQuake;
        public double NormalStress;
        public double LeftForce;
        public double RightForce;
        public double LeftForceAngle;
        public double RightForceAngle;
    }

    /// <summary>
    /// A slip plane result that holds its slices.
    /// </summary>
    public abstract class TSlicedResult
    {
        public int ZoneNr;
        public double StabilityFactor = 1001;
        public List<Tslice> Slices = new List<Tslice>();

        public Tslice[] GetSlices()
        {
            return Slices.ToArray();
        }
    }

    /// <summary>
    /// The minimum circle of a zone with its moments; a StabilityFactor of 1001 means no result.
    /// </summary>
    public class TCircleResult : TSlicedResult
    {
        public double Radius;
        public double XCenterPoint;
        public double ZCenterPoint;
        public double DrivingMoment;
        public double EndsectionMom;
        public double HorQuakeMom;
        public double LoadMoment;
        public double NailMoment;
        public double ResistingMom;
        public double ResistingMomUniterated;
        public double SoilMoment;
        public double TextileMoment;
        public double Watermoment;
        public List<TGeotextiles> GeotextileResults = new List<TGeotextiles>();
    }

    public class TSpencerPlane : TSlicedResult
    {
    }

    /// <summary>
    /// An Uplift-Van plane: active circle, passive circle and the forces and moments between them.
    /// </summary>
    public class TUpliftCircle : TSlicedResult
    {
        public double XCenterPoint;
        public double ZCenterPoint;
        public double Radius;
        public double XPassiveCentre;
        public double ZPassiveCentre;
        public double PassiveRadius;
        public double ActiveForce0;
        public double PassiveForce0;
        public double HorizontalForce0;
        public double ActiveForce;
        public double PassiveForce;
        public double HorizontalForce;
        public double ActiveDMoment;
        public double ActiveRMoment;
        public double PassiveDMoment;
        public double PassiveRMoment;
    }

    /// <summary>
    /// A circle radius tried from a centre point and its safety factor.
    /// </summary>
    public struct TRadiusResult
    {
        public double Radius;
        public double SafetyFactor;
    }

    /// <summary>
    /// A grid centre point with the circles tried from it; MinFactor 1001 means none gave a result.
    /// </summary>
    public class TCentrePoint
    {
        public double XMid;
        public double ZMid;
        public double MinFactor = 1001;
        public double RadMinFactor;
        public List<TRadiusResult> Results = new List<TRadiusResult>();

        /// <summary>
        /// Sets MinFactor and RadMinFactor to the lowest safety factor among the results and its radius.
        /// </summary>
        public void DetermineMinimumSafetyFactor()
        {
            foreach (TRadiusResult result in Results)
            {
                if (result.SafetyFactor < MinFactor)
                {
                    MinFactor = result.SafetyFactor;
                    RadMinFactor = result.Radius;
                }
            }
        }
    }

    public class TSingleHorizontalBalanceResult
    {
        public double XLeft;
        public double XRight;
        public double ZTangent;
        public double HorizontalForceleft;
        public double HorizontalForceRight;
        public double Resisting;
    }

    /// <summary>
    /// The horizontal balance of one zone: its minimum stability over all levels tried.
    /// </summary>
    public class THorizontalBalanceResult
    {
        public double MinStability;
        public List<TSingleHorizontalBalanceResult> AllResults = new List<TSingleHorizontalBalanceResult>();
        public Tslice[] Slices;
    }

    public struct TRestProfileRec
    {
        public double XCoor;
        public double YCoor;
    }

    /// <summary>
    /// A named contribution to a reliability result.
    /// </summary>
    public struct TContribution
    {
        public string ContributionName;
        public double ContributionValue;
        public int FromLayer;
        public int InLayer;
    }

    public class TSoilContribution
    {
        public string SoilName;
        public TContribution[] IndicationArray;
    }

    /// <summary>
    /// Reliability result of one water level: reliability index, failure probability and the
    /// contributions of soils, degrees of consolidation and the model factor.
    /// </summary>
    public class TProbResult
    {
        public double beta;
        public double Faalkans;
        public double WaterLevel;
        public string WaterlevelName;
        public List<TSoilContribution> SoilContributions = new List<TSoilContribution>();
        public List<TContribution> DegreeofConsolidation = new List<TContribution>();
        public TContribution ModelFactor;
    }
}
