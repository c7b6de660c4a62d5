// Stands in for the classic calculation engine: it takes the engine data and an empty dump but computes no classic result.
using System;
using System.Collections.Generic;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Calculation.Inner
{
    public delegate bool TUserAbortDelegate();

    public delegate void TSendDebugInfoDelegate(string info);

    public delegate object TGetValuesDelegate(object identification);

    public delegate void TSetValuesDelegate(object identification, object values);

    public delegate int TPointNumberDelegate(double x, double z);

    public delegate double TPointValueDelegate(double x, double z);

    public delegate double TLayerLevelDelegate(int layer, double x);

    public delegate double TLevelAtXDelegate(double x);

    /// <summary>
    /// Entry of the classic engine. The stand-in checks that it got input, reports the run through
    /// the registered delegates and returns Failed with an empty dump, since no classic engine is
    /// present to compute a result.
    /// </summary>
    public class TStartCalculation
    {
        private TUserAbortDelegate userAbort;
        private TSendDebugInfoDelegate sendDebugInfo;
        private ProgressDelegate progress;
        private TGetValuesDelegate getValues;
        private TSetValuesDelegate setValues;

        public string Version()
        {
            return "stand-in (no classic engine)";
        }

        /// <summary>
        /// The stand-in has no input rules of its own, so there is nothing to reject.
        /// </summary>
        public CalculationResult Validate()
        {
            return CalculationResult.Success;
        }

        public CalculationResult Calculate(TInterfaceData data, TDump dump)
        {
            if (data == null || dump == null)
            {
                return CalculationResult.NoInput;
            }
            if (userAbort != null && userAbort())
            {
                return CalculationResult.Aborted;
            }
            LogManager.Add(new LogMessage(LogMessageType.Error, this,
                "The classic calculation engine is not part of this build: no classic result was computed."));
            progress?.Invoke(1.0);
            return CalculationResult.Failed;
        }

        public void SetUserAbortDelegate(TUserAbortDelegate aDelegate)
        {
            userAbort = aDelegate;
        }

        public void SetSendDebugInfoDelegate(TSendDebugInfoDelegate aDelegate)
        {
            sendDebugInfo = aDelegate;
        }

        public void SetProgressDelegate(ProgressDelegate aDelegate)
        {
            progress = aDelegate;
        }

        public void SetGetValuesDelegate(TGetValuesDelegate aDelegate)
        {
            getValues = aDelegate;
        }

        public void SetSetValuesDelegate(TSetValuesDelegate aDelegate)
        {
            setValues = aDelegate;
        }
    }

    /// <summary>
    /// The callbacks into the project that the engine asks for geometry, soil and water values.
    /// </summary>
    public class TInterfaceCalls
    {
        private TPointNumberDelegate soilNumberFromPoint;
        private TPointNumberDelegate layerNumberFromPoint;
        private TLayerLevelDelegate zTopFromLayer;
        private TPointValueDelegate zTopFromLayers;
        private TLayerLevelDelegate zBottomFromLayer;
        private TPointValueDelegate centreOfGravity;
        private TLevelAtXDelegate zReferenceLevelCu;
        private TPointValueDelegate totalStress;
        private TPointValueDelegate porePressurePiezometricLevels;
        private TPointValueDelegate intersectPhreatic;

        public void SetSoilNumberFromPointDelegate(TPointNumberDelegate aDelegate)
        {
            soilNumberFromPoint = aDelegate;
        }

        public void SetLayerNumberFromPointDelegate(TPointNumberDelegate aDelegate)
        {
            layerNumberFromPoint = aDelegate;
        }

        public void SetGetZTopFromLayerDelegate(TLayerLevelDelegate aDelegate)
        {
            zTopFromLayer = aDelegate;
        }

        public void SetGetZTopFromLayersDelegate(TPointValueDelegate aDelegate)
        {
            zTopFromLayers = aDelegate;
        }

        public void SetGetZBottomFromLayerDelegate(TLayerLevelDelegate aDelegate)
        {
            zBottomFromLayer = aDelegate;
        }

        public void SetDetermineCentreOfGravityDelegate(TPointValueDelegate aDelegate)
        {
            centreOfGravity = aDelegate;
        }

        public void SetDetermZReferencelevelCuCalculatedDelegate(TLevelAtXDelegate aDelegate)
        {
            zReferenceLevelCu = aDelegate;
        }

        public void SetDetermTotalstressDelegate(TPointValueDelegate aDelegate)
        {
            totalStress = aDelegate;
        }

        public void SetDetermPorePressurePiezometricLevels(TPointValueDelegate aDelegate)
        {
            porePressurePiezometricLevels = aDelegate;
        }

        public void SetIntersectPhreaticDelegate(TPointValueDelegate aDelegate)
        {
            intersectPhreatic = aDelegate;
        }
    }

    /// <summary>
    /// All input the engine gets: geometry, soils, water, definitions, options and loads.
    /// </summary>
    public class TInterfaceData
    {
        private TCalculationOptions calculationOptions;
        private TModelData modelData;
        private TSlipCircleData slipCircleData;
        private TSpencerPlaneData spencerPlaneData;
        private THorizontalbalanceData horizontalBalance;
        private TZoneData zoneData;
        private TEarthquakeData earthquake;
        private string exePath;
        private string tutorialFileName;

        public TInterfaceCalls InterfaceCalls { get; } = new TInterfaceCalls();

        public TPoints[] GeometryPoints { get; set; }

        public TLayerRecord[] Layers { get; set; }

        public TPoints[] SurfaceLine { get; set; }

        public TStressTable[] Stresstable { get; set; }

        public TStressTable[] BondStresstable { get; set; }

        public TStabSoilData[] StabSoilData { get; set; }

        public double[][] DegreeOfConsolidationSoil { get; set; }

        public double[] DegreeOfConsolidationLoads { get; set; }

        public TProbabilisticDefaults ProbabilisticDefaults { get; set; }

        public TWaternet[] Waternets { get; set; }

        public TWaternet CurrentWaternet { get; set; }

        public TExternalLevelFrequency ExternallevelFrequency { get; set; }

        public TForbiddenLine[] ForbiddenLines { get; set; }

        public TGeotextiles[] GeoTextiles { get; private set; }

        public GeneticAlgorithmOptions GeneticAlgorithmOptions { get; set; }

        public TTreeOnSlope TreeOnSlope { get; set; }

        public TUniformLoad[] UniformLoad { get; set; }

        public TLineLoad[] LineLoad { get; set; }

        public TNail[] Nail { get; set; }

        public void SetExePath(string path)
        {
            exePath = path;
        }

        public void SetTutorialFileName(string fileName)
        {
            tutorialFileName = fileName;
        }

        public TCalculationOptions GetCalculationOptions()
        {
            return calculationOptions;
        }

        public void SetCalculationOptions(TCalculationOptions options)
        {
            calculationOptions = options;
        }

        public TModelData GetModelData()
        {
            return modelData;
        }

        public void SetModelData(TModelData data)
        {
            modelData = data;
        }

        public TSlipCircleData GetSlipCircleData()
        {
            return slipCircleData;
        }

        public void SetSlipCircleData(TSlipCircleData data)
        {
            slipCircleData = data;
        }

        public TSpencerPlaneData GetSpencerPlaneData()
        {
            return spencerPlaneData;
        }

        public void SetSpencerPlaneData(TSpencerPlaneData data)
        {
            spencerPlaneData = data;
        }

        public THorizontalbalanceData GetHorizontalBalance()
        {
            return horizontalBalance;
        }

        public void SetHorizontalBalance(THorizontalbalanceData data)
        {
            horizontalBalance = data;
        }

        public void SetZoneData(TZoneData data)
        {
            zoneData = data;
        }

        public void SetGeoTextiles(TGeotextiles[] geotextiles)
        {
            GeoTextiles = geotextiles;
        }

        public TEarthquakeData GetEarthQuake()
        {
            return earthquake;
        }

        public void SetEarthQuake(TEarthquakeData data)
        {
            earthquake = data;
        }

        public void SetEarthQuakeFactors(double freeWaterFactor, double horizontalFactor, double verticalFactor)
        {
            earthquake.FreeWaterFactor = freeWaterFactor;
            earthquake.HorizontalFactor = horizontalFactor;
            earthquake.VerticalFactor = verticalFactor;
        }
    }

    /// <summary>
    /// The engine's results: minimum circles per zone, centre points, Spencer and uplift planes,
    /// horizontal balances, rest and safe profiles and reliability results.
    /// </summary>
    public class TDump
    {
        public List<TCircleResult> Circles { get; } = new List<TCircleResult>();

        public List<TCentrePoint> CentrePoints { get; } = new List<TCentrePoint>();

        public List<TSpencerPlane> SpencerPlanes { get; } = new List<TSpencerPlane>();

        public List<TUpliftCircle> UpliftCircles { get; } = new List<TUpliftCircle>();

        public List<THorizontalBalanceResult> Horizontalbalance { get; } = new List<THorizontalBalanceResult>();

        public List<TRestProfileRec> RestProfile { get; } = new List<TRestProfileRec>();

        public List<TRestProfileRec> SafeProfile { get; } = new List<TRestProfileRec>();

        public List<TProbResult> ProbResults { get; } = new List<TProbResult>();

        public List<Zone> SubZones { get; } = new List<Zone>();
    }
}
