/*
 * Decides, for each object and member name, whether a property editor shows a member and lets it
 * be edited, adding stability rules on top of the geotechnics base context. Both decisions read
 * the StabilityModel held in the model field, which is set through the constructor or the Model
 * property. Soil members are shown only if they are on a whitelist chosen by the calculation
 * model. Editing is turned off for things the model builds itself, such as slip-plane end points,
 * automatic slip-circle inputs and a created waternet. Any member not excluded here is passed to
 * the base class, which decides the rest.
 */
using System.Collections;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.WTIStability;
using Quarovan.Stability.Forms;

namespace Quarovan.MStab.Forms
{
    /// <summary>
    /// Context class for MStab, this includes filtering of the attributes by UI.
    /// </summary>
    public class StabilityContext : GeotechnicsContext
    {
        /// <summary>
        /// Read by IsVisible and IsEnabled; it stays null after the parameterless constructor until
        /// Model is assigned.
        /// </summary>
        StabilityModel model;

        public StabilityContext()
        {
        }

        public StabilityContext(StabilityModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Stability model, used to determine which attributes are visible and enabled.
        /// </summary>
        public StabilityModel Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// Holds the current filter choice for callers; GetFilteredProperties works from the filter
        /// argument it receives, not from this field.
        /// </summary>
        SoilPropertiesFilterType soilPropertiesFilterType;
        public SoilPropertiesFilterType SoilPropertiesFilterType
        {
            get { return soilPropertiesFilterType; }
            set { soilPropertiesFilterType = value; }
        }

        /// <summary>
        /// Property names returned by GetFilteredProperties for the CPhiOnly filter.
        /// </summary>
        readonly HashSet<string> cPhiSoilProperties = new HashSet<string>(
            new[] { "Cohesion", "FrictionAngle" });

        /// <summary>
        /// Whitelist of Soil member names for every calculation model other than BishopAndJanbu.
        /// Unlike the list below, it has the active and passive Cu members, the reliability and
        /// probabilistic switches and the user shear-strength members, but not UsePop.
        /// </summary>
        readonly HashSet<string> stabilitySoilProperties = new HashSet<string>(new[]
            {
                "AbovePhreaticLevel", "BelowPhreaticLevel", "Name", "Description", "Color", 
                "UseDefaultShearStrengthModel", "UseDefaultShearStrengthInput",
                "ShearStrengthModel", "DilatancyType", "InputModeReliabilityAnalysisOption", "StressTable", "SoilGroup", 
                "UseDefaultProbabilisticValues", "Cohesion", "FrictionAngle", "CuBottom", "CuGradient", "CuTop", 
                "CuActiveTop", "CuActiveBottom", "CuPassiveTop", "CuPassiveBottom", "POP", "RatioCuPc", 
                "StrengthIncreaseExponent", "StrengthIncreaseExponentStochast", "CohesionStochast", "FrictionAngleStochast", 
                "POPStochast", "CuBottomStochast", "CuTopStochast", "CuActiveTopStochast", "CuActiveBottomStochast", "CuGradientStochast", 
                "RatioCuPcStochast", "StressTableStochast", "BondStressTable", "Mechanisms", "OCR", 
                "RatioCuPcPassive", "RatioCuPcPassiveStochast", "RatioCuPcActive", "RatioCuPcActiveStochast", "Cu", "CuStochast", "CuPassiveTopStochast", "CuPassiveBottomStochast", "RRatio", "RRatioStochast", 
                "SoilPropertyManager", "DomainProvider", "ExcessPorePressure", "PorePressureFactor", 
                "CorrelationCPhi", "Pn", "PnStochast", "FormReferencePn", "UserShearStrengthModel", "UserShearStrengthInput", 
                "RestSlope", "UseSoilType", "AllowedUserColumnFilters"
        });

        /// <summary>
        /// Whitelist of Soil member names used under BishopAndJanbu. It is the only list containing
        /// UsePop, the switch that also controls whether POP and POPStochast are shown.
        /// </summary>
        readonly HashSet<string> stabilitySoilPropertiesRTO = new HashSet<string>(
        new[]
            {
                "AbovePhreaticLevel", "BelowPhreaticLevel", "Name", "Description", "Color", "ShearStrengthModel", "DilatancyType", 
                "StressTable", "SoilGroup", "Cohesion", "FrictionAngle", "CuBottom", "CuGradient", "CuTop", "UsePop", "POP", "RatioCuPc", 
                "StrengthIncreaseExponent", "StrengthIncreaseExponentStochast", "CohesionStochast", "FrictionAngleStochast", 
                "POPStochast", "CuBottomStochast", "CuTopStochast", "CuGradientStochast", "RatioCuPcStochast", "StressTableStochast", 
                "BondStressTable", "Mechanisms", "OCR", "SoilPropertyManager", "DomainProvider", "ExcessPorePressure", 
                "PorePressureFactor", "CorrelationCPhi", "Pn", "PnStochast", "FormReferencePn", "RestSlope", "UseSoilType", "AllowedUserColumnFilters"
        }
);

        /// <summary>
        /// Returns if an element is visible for stability.
        /// </summary>
        /// <param name="source">the object (class implementing the IMember interface)</param>
        /// <param name="member">the name of the member</param>
        /// <returns>true if visible</returns>
        public override bool? IsVisible(object source, string member)
        {
            // Starts true so that sources other than Soil are judged by the base class alone.
            var toVisible = true;

            if (source is Soil)
            {
                if (model.CalculationModel == CalculationModel.BishopAndJanbu)
                {
                    toVisible &= stabilitySoilPropertiesRTO.Contains(member);
                    // Example: under BishopAndJanbu, member POP on a soil with UsePop false passes
                    // the whitelist but is then cleared, so the method returns false without
                    // asking the base class.
                    if ((member == "POP" || member == "POPStochast"))
                        toVisible &= ((Soil)source).UsePop;
                }
                else
                {
                    toVisible &= stabilitySoilProperties.Contains(member);
                }
            }

            // A whitelist miss is final. Members that pass are handed to the base rules, which may
            // still hide them.
            if (toVisible == false)
            {
                return false;
            }
            return base.IsVisible(source, member);
        }

        public override bool? IsEnabled(object source, string member)
        {
            // Runs before the calculation-model checks, so the height of a point at either end of
            // any slip plane is locked under every model.
            if (model != null && source is GeometryPoint && member == "Z")
                foreach (var p in model.SlipPlanes)
                {
                    if (p.Points.Count > 0)
                    {
                        // Because source is typed object, == compares by reference, so only those
                        // exact point instances are locked. The count check above keeps this
                        // indexing away from empty point lists.
                        if (p.Points[0] == source || p.Points[p.Points.Count - 1] == source)
                        {
                            return false;
                        }
                    }
                }

            if (model != null && model.CalculationModel == CalculationModel.BishopAndJanbu)
            {
                // With automatic slip-circle search, the grid, fixed point and tangent line are
                // disabled for every member, not just some.
                if (model.SlipCircle.Auto)
                {
                    if (source is SlipCircleGrid || source is SlipCircleFixedPoint || source is SlipCircleTangentLine)
                        return false;
                }
                
                // When Spencer planes are generated, every point on any slip plane is read-only,
                // not just the end points.
                if (model.ModelOption == ModelOptions.Spencer && 
                    model.AutoGenerateGeneticSpencer)
                {
                    if (source is GeometryPoint)
                    {
                        foreach (var p in model.SlipPlanes)
                        {
                            if (p.Points.Contains((GeometryPoint)source))
                            {
                                return false;
                            }                            
                        }
                    }
                    else if (source is SlipPlane)
                    {
                        // slip planes are generated automatically here, so they cannot be edited.
                        return false;
                    }
                }
                    
                // This cast assumes the location is a Location. When the whole waternet is
                // generated, its lines, its points and the waternet itself are read-only.
                if (((Location)model.Location).WaternetCreationMode == WaternetCreationMode.CreateWaternet)
                {
                    // A point is locked if it belongs to the phreatic line, any waternet line or
                    // any head line of the current waternet. Other points fall through to the
                    // surface-line and base checks.
                    if (source is GeometryPoint)
                    {
                        GeometryPoint p = (GeometryPoint)source;

                        // The phreatic line may be missing, so it is checked for null before its
                        // points are searched.
                        if (model.GeotechnicsData.CurrentWaternet.PhreaticLine != null)
                            if (model.GeotechnicsData.CurrentWaternet.PhreaticLine.Points.Contains(p)) 
                                return false;

                        foreach (var l in model.GeotechnicsData.CurrentWaternet.WaternetLineList)
                            if (l.Points.Contains(p)) 
                                return false;

                        foreach (var l in model.GeotechnicsData.CurrentWaternet.HeadLineList)
                            if (l.Points.Contains(p)) 
                                return false;
                    }
                    else if ((source is WaternetLine) || (source is HeadLine) || (source is PhreaticLine) || (source is Waternet))
                {
                        return false;
                    }
                }

                // Under BishopAndJanbu, the characteristic points of surface lines cannot be
                // edited; their other members are left to the base rules.
                if (source is SurfaceLine2 || source is SurfaceLine2Control)
                {
                    if (member == "CharacteristicPoints")
                        return false;
                }

            }

            // Reached when no rule above disabled the member; a null result from the base class is
            // returned unchanged.
            return base.IsEnabled(source, member);
        }

        protected override HashSet<string> GetFilteredProperties(object soilUserFilter)
        {
            // Only the CPhiOnly value is handled here. Other values of this enum, and filters of
            // any other type, use the base lookup.
            if (soilUserFilter is SoilPropertiesFilterType)
            {
                var soilPropertiesFilter = (SoilPropertiesFilterType)soilUserFilter;

                if (soilPropertiesFilter == SoilPropertiesFilterType.CPhiOnly)
                {
                    return cPhiSoilProperties;
                }
            }
            return base.GetFilteredProperties(soilUserFilter);
        }

        protected override ICollection GetSoilUserFilters()
        {
            // Offers every SoilPropertiesFilterType value as a filter choice. A value with no case
            // in GetFilteredProperties is resolved by the base class.
            return System.Enum.GetValues(typeof(SoilPropertiesFilterType));
        }
    }
}
