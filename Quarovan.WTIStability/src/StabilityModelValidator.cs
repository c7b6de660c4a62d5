/*
 * Checks a StabilityModel's inputs against the geometry's limits and other rules, turns the
 * findings into user-facing validation results, and changes flagged values on request through the
 * IRepairer members. PopulateErrorList is the shared first step: it clears and refills the
 * per-type lists and single results with raw property names and ID codes from
 * GetInvalidProperties, which asks OutsideGeometryAlone whether each coordinate lies below or
 * above the current limits. The Validate methods that report coordinate errors call it, directly
 * or through PopulateValidationResult, and then turn the raw codes into messages with
 * SetValidationResultText, which relies on limit texts that PopulateErrorList prepares. Many
 * results carry this instance as repairer together with an ID, and Repair switches on that ID to
 * clamp, shift, copy, delete or assign values in the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Language;
using Quarovan.Standard.Units;
using Quarovan.Standard.Validation;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// StabilityModelValidator is used for handling validation errors
    /// </summary>
    public class StabilityModelValidator : IRepairer
    {
        /// <summary>
        /// These strings are the ID codes that GetInvalidProperties and SetValidationResultText
        /// write and that Repair and GetRepairDescription match again, so changing a value here
        /// changes the produced and the recognized IDs together. NOT_INCREASING and NOTINCREASING
        /// are two spellings that Repair and GetRepairDescription both accept, while
        /// GetInvalidProperties writes only NOTINCREASING.
        /// </summary>
        private const string GREATER_THAN_MAX = "GreaterThanMax";
        private const string LESS_THAN_MIN = "LessThanMin";
        private const string NOTINCREASING = "NotIncreasing";
        private const string NOT_INCREASING = "Not increasing";
        private const string CANNOT_BE_ZERO = "CannotBeZero";
        /// <summary>
        /// Written by GetInvalidProperties only for a nail whose head point lies more than 0.001
        /// away vertically from the surface height at its X; Repair answers it by moving that Z
        /// onto the surface.
        /// </summary>
        private const string NOT_ON_SURFACE = "Not on surface";
        /// <summary>
        /// AT_SAME_POINT is the detection code stored in the raw ID lists; the results shown to the
        /// user carry SAME_START_AND_END_POINT as their repair ID instead, which Repair turns into
        /// a removal of the object or point.
        /// </summary>
        private const string AT_SAME_POINT = "AtSamePoint";
        private const string SAME_START_AND_END_POINT = "Same Start and End Point";
        /// <summary>
        /// Used by ValidateSoilSurfaces only when the soil model has a default stability material,
        /// so Repair always has a material to assign for this ID.
        /// </summary>
        private const string NO_SOIL = "No soil";
        /// <summary>
        /// Each list holds one raw result per model object of its kind, in model order, and is
        /// refilled by PopulateErrorList. The list instances themselves live as long as the
        /// validator, so references handed out by the properties and by GetErrorList see every
        /// refill.
        /// </summary>
        private readonly List<IValidationResult> forbiddenLineErrorList;
        private readonly List<IValidationResult> geoTextileErrorList;
        private readonly List<IValidationResult> lineLoadErrorList;

        /// <summary>
        /// The model is both the source of every checked value and the target of every change
        /// Repair makes.
        /// </summary>
        private readonly StabilityModel model;
        private readonly List<IValidationResult> nailErrorList;
        /// <summary>
        /// Created once in the constructor from the same model; ValidatePreconsolidationStresses
        /// only forwards to it.
        /// </summary>
        private readonly PreConsolidationStressListValidator preConsolidationStressListValidator;
        private readonly List<IValidationResult> referenceLevelLineErrorList;
        /// <summary>
        /// One raw result per point of every slip plane, all planes concatenated in plane order and
        /// then point order, so an index into this list does not identify a plane.
        /// </summary>
        private readonly List<IValidationResult> slipPlaneErrorList;
        private readonly List<IValidationResult> uniformLoadErrorList;
        /// <summary>
        /// Message suffixes of the form " is outside geometry limits (&lt;min&gt; to &lt;max&gt;
        /// )", built by PopulateErrorList from the X and Z limits through GetUserValue. They stay
        /// null until PopulateErrorList gets past its soil-profile check, so
        /// SetValidationResultText must run after it.
        /// </summary>
        private string isOutsideGeometryX;
        private string isOutsideGeometryZ;
        /// <summary>
        /// Single raw results for objects the model holds at most one of. PopulateErrorList clears
        /// most of them and, when the matching model object exists, replaces them with new
        /// instances from GetInvalidProperties, so callers should read a field again after each
        /// validation rather than keep an old reference. HorizontalInputErrorInput is not cleared
        /// there, only replaced when a HorizontalBalance exists.
        /// </summary>
        public IValidationResult ErrorInputSlipCircle = new ValidationResult();
        public IValidationResult ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine = new ValidationResult();
        public IValidationResult ErrorInputSlipPlaneUpliftVanRightGrid = new ValidationResult();
        public IValidationResult ErrorInputTreeOnSlope = new ValidationResult();
        public IValidationResult HorizontalInputErrorInput = new ValidationResult();
        public IValidationResult ZoneAreasErrorInput = new ValidationResult();

        /// <summary>
        /// Initializes a new instance of the <see cref="StabilityModelValidator"/> class. 
        /// </summary>
        /// <param name="model">The <see cref="StabilityModel" /> that should be validated.</param>
        /// <exception cref="System.ArgumentNullException">If one or more parameters are null.</exception>
        public StabilityModelValidator(StabilityModel model)
        {
            // A null model is rejected at once, because every Validate and Repair path reads from
            // it without further checks.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // All lists are created once here and never replaced; PopulateErrorList only clears
            // and refills them, so the references kept by callers stay valid.
            this.model = model;
            uniformLoadErrorList = new List<IValidationResult>();
            slipPlaneErrorList = new List<IValidationResult>();
            referenceLevelLineErrorList = new List<IValidationResult>();
            lineLoadErrorList = new List<IValidationResult>();
            nailErrorList = new List<IValidationResult>();
            geoTextileErrorList = new List<IValidationResult>();
            forbiddenLineErrorList = new List<IValidationResult>();
            preConsolidationStressListValidator = new PreConsolidationStressListValidator(model);
        }

        /// <summary>
        /// StabilityModel Model
        /// </summary>
        public StabilityModel Model
        {
            get
            {
                return model;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so its contents change whenever any validation
        /// method calls PopulateErrorList; the other list properties behave the same way.
        /// </summary>
        public List<IValidationResult> ForbiddenLineErrorList
        {
            get
            {
                return forbiddenLineErrorList;
            }
        }

        public List<IValidationResult> GeoTextileErrorList
        {
            get
            {
                return geoTextileErrorList;
            }
        }

        public List<IValidationResult> SlipPlaneErrorList
        {
            get
            {
                return slipPlaneErrorList;
            }
        }

        public List<IValidationResult> LineLoadErrorList
        {
            get
            {
                return lineLoadErrorList;
            }
        }

        public List<IValidationResult> NailErrorList
        {
            get
            {
                return nailErrorList;
            }
        }

        public List<IValidationResult> UniformLoadErrorList
        {
            get
            {
                return uniformLoadErrorList;
            }
        }

        public List<IValidationResult> ReferenceLevelLineErrorList
        {
            get
            {
                return referenceLevelLineErrorList;
            }
        }

        /// <summary>
        /// Gets Error list of the subject passed.
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <returns>Error List</returns>
        public List<IValidationResult> GetErrorList(object sender)
        {
            // Returned as is when sender is null, when its type is not listed, or when a
            // GeometryPoint belongs to none of the searched lines, so callers always get a list,
            // possibly empty.
            var selectedErrorList = new List<IValidationResult>();
            if (sender != null)
            {
                // Matching is on the exact runtime type's full name, so a subclass of one of these
                // types falls to default. The first five cases return the live per-type lists; the
                // later cases wrap single results in a new list each call.
                switch (sender.GetType().ToString())
                {
                    // Line loads are filed under the runtime type name PressurePerLength, the same
                    // name GetInvalidProperties dispatches on for them.
                    case "Quarovan.WTIStability.PressurePerLength":
                        return lineLoadErrorList;
                    case "Quarovan.WTIStability.UniformLoad":
                        return uniformLoadErrorList;
                    case "Quarovan.WTIStability.Geotextile":
                        return geoTextileErrorList;
                    case "Quarovan.WTIStability.Nail":
                        return nailErrorList;
                    case "Quarovan.WTIStability.ForbiddenLines":
                        return forbiddenLineErrorList;
                    case "Quarovan.Geometry.GeometryPoint":
                        // When a reference level line exists, the search ends here: a point that
                        // is not on that line returns the empty list even if it lies on a slip
                        // plane.
                        if (model.ReferenceLevelLine != null)
                        {
                            if (model.ReferenceLevelLine.Points.Contains(sender as GeometryPoint))
                            {
                                return referenceLevelLineErrorList;
                            }

                            break;
                        }

                        // Only the first two slip planes are searched, and both map to the one
                        // shared slip plane list.
                        if (model.SlipPlanes.Count > 0)
                        {
                            if (model.SlipPlanes[0].Points.Contains(sender as GeometryPoint))
                            {
                                return SlipPlaneErrorList;
                            }

                            if (model.SlipPlanes.Count > 1 && model.SlipPlanes[1].Points.Contains(sender as GeometryPoint))
                            {
                                return SlipPlaneErrorList;
                            }
                        }

                        break;
                    case "Quarovan.WTIStability.SlipCircle":
                        selectedErrorList.Add(ErrorInputSlipCircle);
                        return selectedErrorList;
                    case "Quarovan.WTIStability.HorizontalBalance":
                        selectedErrorList.Add(HorizontalInputErrorInput);
                        return selectedErrorList;
                    // Any SlipCircleGrid sender, including the uplift-van right grid, maps to the
                    // same pair of results as the uplift-van object itself: left grid with tangent
                    // line first, right grid second.
                    case "Quarovan.WTIStability.SlipPlaneUpliftVan":
                    case "Quarovan.WTIStability.SlipCircleGrid":
                        selectedErrorList.Add(ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine);
                        selectedErrorList.Add(ErrorInputSlipPlaneUpliftVanRightGrid);
                        return selectedErrorList;
                    case "Quarovan.WTIStability.TreeOnSlope":
                        selectedErrorList.Add(ErrorInputTreeOnSlope);
                        return selectedErrorList;
                    case "Quarovan.WTIStability.ZoneAreas":
                        selectedErrorList.Add(ZoneAreasErrorInput);
                        return selectedErrorList;
                    default:
                        break;
                }
            }

            return selectedErrorList;
        }

        /// <summary>
        /// Check whether the GeometryPoint is valid or not based on the Error User Input Validation.
        /// </summary>
        /// <param name="pointToBeValidated">The GeometryPoint.</param>
        /// <param name="property">The Property.</param>
        /// <returns>True/False.</returns>
        public bool IsGeometryPointValid(GeometryPoint pointToBeValidated, string property)
        {
            // Checks four lists in turn and returns false at the first raw result whose subject is
            // this exact point instance and whose invalid properties contain the given name. Nail,
            // line load and uniform load lists are not consulted, and the lists reflect the last
            // PopulateErrorList call, so the answer follows the most recent validation run rather
            // than the current point values.
            if (!IsPointValid(referenceLevelLineErrorList, pointToBeValidated, property))
            {
                return false;
            }

            if (!IsPointValid(slipPlaneErrorList, pointToBeValidated, property))
            {
                return false;
            }

            if (!IsPointValid(geoTextileErrorList, pointToBeValidated, property))
            {
                return false;
            }

            if (!IsPointValid(forbiddenLineErrorList, pointToBeValidated, property))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the reference level line.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateReferenceLevelLine()
        {
            var validationResult = new List<IValidationResult>();
            // Nothing is reported when the model has no reference level line.
            if (model.ReferenceLevelLine != null)
            {
                // The scope text prefixes the point-count error here and is passed to
                // PopulateValidationResult as the scope of the range and order messages.
                string scope = "Reference level for ratio Cu/Pc";
                // Exactly one point is the only count rejected here; with zero points the else
                // branch runs and, having no point results to read, adds nothing.
                if (model.ReferenceLevelLine.Points.Count == 1)
                {
                    validationResult.Add(new ValidationResult(ValidationResultType.Error, scope + " data is invalid: Minimum two points are required to define reference level."));
                }
                else
                {
                    if (slipPlaneErrorList == null)
                    {
                        PopulateErrorList();
                    }

                    // PopulateValidationResult refreshes every list and turns range, order, zero
                    // and surface codes into messages with X as the horizontal property.
                    // AT_SAME_POINT is not among the codes it handles, so the loop below reports
                    // duplicated points separately.
                    validationResult.AddRange(PopulateValidationResult(referenceLevelLineErrorList, scope, "X"));
                    foreach (IValidationResult errorResult in referenceLevelLineErrorList.ToArray())
                    {
                        var errorInputList = (ValidationResult)errorResult;
                        // Each raw result's ID list runs parallel to its InvalidProperties. An
                        // AT_SAME_POINT code means this point matches the previous point within
                        // 0.0001 in both X and Z, and the message carries SAME_START_AND_END_POINT
                        // so that Repair deletes the point through HandleDelete.
                        foreach (string error in errorInputList.ID)
                        {
                            if (error.Contains(AT_SAME_POINT))
                            {
                                validationResult.Add(new ValidationResult(ValidationResultType.Error, ((GeometryPoint)errorInputList.Subject).Description + " " + ((IGeometryObject)errorInputList.Subject).Name + " values are similar to the previous points values", errorInputList.Subject, "Geometry Point", SAME_START_AND_END_POINT, this));
                            }
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the horizontal balance model properties.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateHorizontalBalance()
        {
            var validationResult = new List<IValidationResult>();
            // Runs only in the horizontal balance model option with a balance object present; the
            // attribute-driven Validator.Validate results come first and the geometry-range
            // results follow.
            if (model.ModelOption == ModelOptions.HorizontalBalance && model.HorizontalBalance != null)
            {
                validationResult.AddRange(Validator.Validate(model.HorizontalBalance));
                PopulateErrorList();
                if (HorizontalInputErrorInput.InvalidProperties != null)
                {
                    foreach (string invalidProperty in HorizontalInputErrorInput.InvalidProperties)
                    {
                        // XLeft and XRight are compared with the X limits and ZBottom and ZTop
                        // with the Z limits, and the flag picks the matching limit text. IndexOf
                        // maps the name back to its code in the parallel ID list.
                        bool isHorizontal = invalidProperty.Equals("XLeft", StringComparison.Ordinal) || invalidProperty.Equals("XRight", StringComparison.Ordinal);
                        validationResult.Add(SetValidationResultText(HorizontalInputErrorInput.Subject, "Slip circle", invalidProperty, isHorizontal, HorizontalInputErrorInput.ID[HorizontalInputErrorInput.InvalidProperties.IndexOf(invalidProperty)]));
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the slip plane model properties.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateSlipPlane()
        {
            var validataionResult = new List<IValidationResult>();
            // Without a soil profile PopulateErrorList would leave every list empty, so the method
            // returns early with no results.
            if (model.SoilProfile == null)
            {
                return validataionResult.ToArray();
            }

            if (model.ModelOption == ModelOptions.Spencer)
            {
                // Refills slipPlaneErrorList with one raw result per point of every slip plane
                // before the loops below read it.
                PopulateErrorList();

                if (slipPlaneErrorList == null)
                {
                    return validataionResult.ToArray();
                }

                var slipPlanesOutsideSurfaceline = new List<SlipPlane>();
                foreach (ValidationResult validationResult in slipPlaneErrorList)
                {
                    foreach (string invalidProperty in validationResult.ID)
                    {
                        if (invalidProperty.Contains(AT_SAME_POINT))
                        {
                            validataionResult.Add(new ValidationResult(ValidationResultType.Error, ((GeometryPoint)validationResult.Subject).Description + " " + ((IGeometryObject)validationResult.Subject).Name + " values are similar to the previous points values", validationResult.Subject, "Geometry Point", SAME_START_AND_END_POINT, this));
                        }
                    }

                    // A range code on either X or Z marks the whole owning slip plane; the point's
                    // Owner is cast to SlipPlane, and a plane with several bad points is collected
                    // several times, which is why Distinct is used below.
                    if (validationResult.ID.Contains(LESS_THAN_MIN) || validationResult.ID.Contains(GREATER_THAN_MAX))
                    {
                        var geomPoint = validationResult.Subject as GeometryPoint;
                        if (geomPoint != null)
                        {
                            slipPlanesOutsideSurfaceline.Add((SlipPlane)geomPoint.Owner);
                        }
                    }
                }

                // One warning per plane that has any point outside the limits, with the plane
                // itself as subject and a localized text.
                foreach (SlipPlane slipplane in slipPlanesOutsideSurfaceline.Distinct())
                {
                    string scope = LocalizationManager.GetTranslatedText(typeof(StabilityModelValidator), "SlipPlaneOutsideProfile");
                    SlipPlane invalidSlipPlane = slipplane;
                    validataionResult.Add(new ValidationResult(ValidationResultType.Warning, scope, "Slip planes", invalidSlipPlane));
                }

                // Planes already warned about for leaving the limits, and planes with no points,
                // are skipped; for the rest only the first and last points are compared with the
                // surface.
                foreach (SlipPlane slipPlane in model.SlipPlanes)
                {
                    if (!slipPlanesOutsideSurfaceline.Contains(slipPlane) && slipPlane.Points.Count > 0)
                    {
                        SlipPlane invalidSlipPlane = slipPlane;
                        string scope = LocalizationManager.GetTranslatedText(typeof(StabilityModelValidator), "SlipPlaneBeginPointNotOnSurface");
                        GeometryPoint point = slipPlane.Points[0];
                        // Both heights are rounded to two decimals before comparing, so
                        // differences that vanish at that precision are ignored: a surface height
                        // of 2.004 and a point Z of 2.0 both give 2.0, while 2.007 against 2.0
                        // gives 2.01 and a warning.
                        if (Math.Round(model.GeometryData.GetSurfaceHeight(point.X), 2) != Math.Round(point.Z, 2))
                        {
                            validataionResult.Add(new ValidationResult(ValidationResultType.Warning, scope, "Slip planes", invalidSlipPlane));
                        }

                        scope = LocalizationManager.GetTranslatedText(typeof(StabilityModelValidator), "SlipPlaneEndPointNotOnSurface");
                        point = slipPlane.Points[slipPlane.Points.Count - 1];
                        if (Math.Round(model.GeometryData.GetSurfaceHeight(point.X), 2) != Math.Round(point.Z, 2))
                        {
                            validataionResult.Add(new ValidationResult(ValidationResultType.Warning, scope, "Slip planes", invalidSlipPlane));
                        }
                    }
                }
            }

            return validataionResult.ToArray();
        }

        /// <summary>
        /// Validates the Spencer Slipplanes.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateSpencer()
        {
            // Returns at most one error, from the first failing rule; other model options always
            // get an empty array.
            if (model.ModelOption == ModelOptions.Spencer)
            {
                // Non-genetic searches need at least one slip plane, while the genetic search
                // needs exactly two; for example three planes with the genetic algorithm give
                // "Need 2 slip planes".
                if (model.SearchAlgorithm != SearchAlgorithm.Genetic && model.SlipPlanes.Count == 0)
                {
                    return new[] { new ValidationResult(ValidationResultType.Error, "No slip planes defined", model) };
                }

                if (model.SearchAlgorithm == SearchAlgorithm.Genetic && model.SlipPlanes.Count != 2)
                {
                    return new[] { new ValidationResult(ValidationResultType.Error, "Need 2 slip planes", model) };
                }

                // Reached for any Spencer model with two planes, genetic or not: the point counts
                // must match, so planes of 5 and 6 points fail, with the first plane as the
                // error's subject.
                if (model.SlipPlanes.Count == 2 && model.SlipPlanes[0].Points.Count != model.SlipPlanes[1].Points.Count)
                {
                    return new[] { new ValidationResult(ValidationResultType.Error, "Number of points in slip planes should be equal", model.SlipPlanes[0]) };
                }
            }

            return new ValidationResult[] { };
        }

        /// <summary>
        /// Validates the slip plane model properties.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateSlipPlaneUpliftVan()
        {
            var validationResult = new List<IValidationResult>();
            if (model.ModelOption == ModelOptions.UpliftVan || model.ModelOption == ModelOptions.PipingModel)
            {
                // Skipped when the model reports that the uplift-van settings still hold their
                // default values, so an untouched setup produces no range messages.
                if (model.SlipPlaneUpliftVan != null && !model.IsUpliftVanSlipPlaneDefaultValues())
                {
                    PopulateErrorList();
                    // The left result covers the left grid and, when the tangent line is automatic
                    // at boundaries, the tangent line Z values; grid X names take the X limit text
                    // and the rest the Z text.
                    if (ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine.InvalidProperties != null)
                    {
                        foreach (string invalidProperty in ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine.InvalidProperties)
                        {
                            bool isHorizontal = invalidProperty.Equals("TangentLineXLeft", StringComparison.Ordinal) || invalidProperty.Equals("TangentLineXRight", StringComparison.Ordinal) || invalidProperty.Equals("GridXLeft", StringComparison.Ordinal) || invalidProperty.Equals("GridXRight", StringComparison.Ordinal);
                            validationResult.Add(SetValidationResultText(ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine.Subject, "Slip plane", invalidProperty, isHorizontal, ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine.ID[ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine.InvalidProperties.IndexOf(invalidProperty)]));
                        }
                    }

                    // The right result comes from the right grid alone, so only GridXLeft and
                    // GridXRight there are horizontal.
                    if (ErrorInputSlipPlaneUpliftVanRightGrid.InvalidProperties != null)
                    {
                        foreach (string invalidProperty in ErrorInputSlipPlaneUpliftVanRightGrid.InvalidProperties)
                        {
                            bool isHorizontal = invalidProperty.Equals("GridXLeft", StringComparison.Ordinal) || invalidProperty.Equals("GridXRight", StringComparison.Ordinal);
                            validationResult.Add(SetValidationResultText(ErrorInputSlipPlaneUpliftVanRightGrid.Subject, "Slip plane", invalidProperty, isHorizontal, ErrorInputSlipPlaneUpliftVanRightGrid.ID[ErrorInputSlipPlaneUpliftVanRightGrid.InvalidProperties.IndexOf(invalidProperty)]));
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the slip circle model properties.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateSlipCircle()
        {
            var validationResult = new List<IValidationResult>();
            // Applies to Bishop, SlipPlaneMoreAngles and SpencerGeneralizedLimitEquilibrium, and
            // not while the model reports default slip circle values. The fixed point, grid and
            // tangent line each go through attribute validation before the geometry-range check.
            if (IsBishopVariant() && model.SlipCircle != null)
            {
                if (!model.IsSlipCircleDefaultValues())
                {
                    validationResult.AddRange(Validator.Validate(model.SlipCircle.SlipCircleFixedPoint));
                    validationResult.AddRange(Validator.Validate(model.SlipCircle.SlipCircleGrid));
                    validationResult.AddRange(Validator.Validate(model.SlipCircle.SlipCircleTangentLine));
                    PopulateErrorList();
                    if (ErrorInputSlipCircle.InvalidProperties != null)
                    {
                        foreach (string invalidProperty in ErrorInputSlipCircle.InvalidProperties)
                        {
                            // Only XFixed is horizontal; TangentLineZTop, TangentLineZBottom and
                            // ZFixed use the Z limit text. Fixed-point coordinates appear here
                            // only when UseFixedPoint was set during PopulateErrorList.
                            var isHorizontal = invalidProperty.Equals("XFixed", StringComparison.Ordinal);
                            validationResult.Add(SetValidationResultText(ErrorInputSlipCircle.Subject, "Slip circle", invalidProperty, isHorizontal, ErrorInputSlipCircle.ID[ErrorInputSlipCircle.InvalidProperties.IndexOf(invalidProperty)]));
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the DegreeofConsolidation Earthquake model properties.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateDegreeofConsolidationEarthQuake()
        {
            var validationResult = new List<IValidationResult>();
            // Every model option except horizontal balance validates the consolidation values.
            if (model.ModelOption != ModelOptions.HorizontalBalance)
            {
                validationResult.AddRange(Validator.Validate(model.ConsolidationMatrix.ConsolidationValues));
            }

            // The header entry is inserted at index 0 only when there is something under it, so a
            // clean model still returns an empty array.
            if (validationResult.Count > 0)
            {
                validationResult.Insert(0, new ValidationResult(ValidationResultType.Error, "Earthquake:"));
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the ForbiddenLines.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateForbiddenLines()
        {
            var validationResult = new List<IValidationResult>();

            // Refreshes the forbidden line list so the classification below reads the current line
            // coordinates.
            PopulateErrorList();

            // Each raw result lists which of StartX, EndX, StartZ and EndZ left the limits, plus
            // GeometryPoint when both ends coincide within 0.0001; the checks below choose one of
            // three levels of report.
            foreach (ValidationResult forbiddenLineErrorListElement in forbiddenLineErrorList)
            {
                if (forbiddenLineErrorListElement.InvalidProperties != null)
                {
                    // The whole line is reported when more than two entries are flagged or when a
                    // start coordinate and an end coordinate are both flagged, for example StartX
                    // with EndZ. The result carries property All and ID "Outside geometry limits",
                    // which makes Repair shift or stretch the whole line.
                    if (forbiddenLineErrorListElement.InvalidProperties.Count > 2
                        || (forbiddenLineErrorListElement.InvalidProperties.Contains("StartX") && (forbiddenLineErrorListElement.InvalidProperties.Contains("EndX") || forbiddenLineErrorListElement.InvalidProperties.Contains("EndZ"))
                       || (forbiddenLineErrorListElement.InvalidProperties.Contains("StartZ") && (forbiddenLineErrorListElement.InvalidProperties.Contains("EndX") || forbiddenLineErrorListElement.InvalidProperties.Contains("EndZ")))))
                    {
                        validationResult.Add(new ValidationResult(ValidationResultType.Error, ((ForbiddenLines)forbiddenLineErrorListElement.Subject).Name + " is outside the Geometry limits", forbiddenLineErrorListElement.Subject, "All", "Outside geometry limits", this));
                    }
                    else if ((forbiddenLineErrorListElement.InvalidProperties.Contains("StartX") && forbiddenLineErrorListElement.InvalidProperties.Contains("StartZ")) || (forbiddenLineErrorListElement.InvalidProperties.Contains("EndX") && forbiddenLineErrorListElement.InvalidProperties.Contains("EndZ")))
                    {
                        GeometryPoint geometryPoint = ((ForbiddenLines)forbiddenLineErrorListElement.Subject).EndPoint;
                        if (forbiddenLineErrorListElement.InvalidProperties.Contains("StartX") && forbiddenLineErrorListElement.InvalidProperties.Contains("StartZ"))
                        {
                            geometryPoint = ((ForbiddenLines)forbiddenLineErrorListElement.Subject).StartPoint;
                        }

                        validationResult.Add(new ValidationResult(ValidationResultType.Error, "One of the point of " + ((ForbiddenLines)forbiddenLineErrorListElement.Subject).Name + " is outside the geometry limits", geometryPoint, "All", "Outside geometry limits", this));
                    }
                    else
                    {
                        // Otherwise each entry is reported on its own: a single flagged coordinate
                        // gets a range message, and GeometryPoint becomes the "same points" error
                        // that Repair resolves by removing the line. For example {StartZ,
                        // GeometryPoint} yields two separate results.
                        foreach (string invalidProperty in forbiddenLineErrorListElement.InvalidProperties)
                        {
                            bool isHorizontal = invalidProperty.Equals("StartX", StringComparison.Ordinal) || invalidProperty.Equals("EndX", StringComparison.Ordinal);
                            if (invalidProperty.Equals("GeometryPoint", StringComparison.Ordinal))
                            {
                                validationResult.Add(new ValidationResult(ValidationResultType.Error, "Start point and End point values are same", forbiddenLineErrorListElement.Subject, "Geometry Point", SAME_START_AND_END_POINT, this));
                            }
                            else
                            {
                                validationResult.Add(SetValidationResultText(forbiddenLineErrorListElement.Subject, "Forbidden line", invalidProperty, isHorizontal, forbiddenLineErrorListElement.ID[forbiddenLineErrorListElement.InvalidProperties.IndexOf(invalidProperty)]));
                            }
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the geotextiles.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateGeotextile()
        {
            var validationResult = new List<IValidationResult>();
            // Geotextiles, like nails and line loads, are validated only in Bishop,
            // SlipPlaneMoreAngles and UpliftVan.
            if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.SlipPlaneMoreAngles || model.ModelOption == ModelOptions.UpliftVan)
            {
                foreach (Geotextile geotextile in model.Geotextiles)
                {
                    validationResult.AddRange(Validator.Validate(geotextile));
                }

                PopulateErrorList();
                foreach (ValidationResult geoTextileErrorListElement in geoTextileErrorList)
                {
                    if (geoTextileErrorListElement.InvalidProperties != null)
                    {
                        var canValidate = true;
                        // A "GeometryPoint" entry does not mean the geotextile lies outside the
                        // geometry. When one is present, the threshold for reporting the whole
                        // geotextile rises from more than two to more than three entries.
                        if (geoTextileErrorListElement.InvalidProperties.Count > 2)
                        {
                            foreach (string invalidPropertyToBeChecked in geoTextileErrorListElement.InvalidProperties)
                            {
                                if (invalidPropertyToBeChecked.Equals("GeometryPoint", StringComparison.Ordinal))
                                {
                                    canValidate = false;
                                    break;
                                }
                            }
                        }

                        // Example: {StartX, StartZ, GeometryPoint} has three entries but, with
                        // GeometryPoint among them, does not reach the raised threshold and
                        // contains no start-end pair, so it falls to the single-point branch;
                        // {StartX, StartZ, EndX} reports the whole geotextile instead.
                        if ((geoTextileErrorListElement.InvalidProperties.Count > 2 && canValidate != false)
                            || (geoTextileErrorListElement.InvalidProperties.Count > 3 && !canValidate)
                            || (geoTextileErrorListElement.InvalidProperties.Contains("StartX") && (geoTextileErrorListElement.InvalidProperties.Contains("EndX") || geoTextileErrorListElement.InvalidProperties.Contains("EndZ")))
                            || (geoTextileErrorListElement.InvalidProperties.Contains("StartZ") && (geoTextileErrorListElement.InvalidProperties.Contains("EndX") || geoTextileErrorListElement.InvalidProperties.Contains("EndZ"))))
                        {
                            validationResult.Add(new ValidationResult(ValidationResultType.Error, ((Geotextile)geoTextileErrorListElement.Subject).Name + " is outside the Geometry limits", geoTextileErrorListElement.Subject, "All", "Outside geometry limits", this));
                        }
                        else if ((geoTextileErrorListElement.InvalidProperties.Contains("StartX") && geoTextileErrorListElement.InvalidProperties.Contains("StartZ")) || (geoTextileErrorListElement.InvalidProperties.Contains("EndX") && geoTextileErrorListElement.InvalidProperties.Contains("EndZ")))
                        {
                            // The end point is the default subject and the start point replaces it
                            // when both start coordinates are flagged; if both ends were fully
                            // flagged the earlier branch would already have matched.
                            GeometryPoint geometryPoint = ((GeometryPointSegment)geoTextileErrorListElement.Subject).EndPoint;
                            if (geoTextileErrorListElement.InvalidProperties.Contains("StartX") && geoTextileErrorListElement.InvalidProperties.Contains("StartZ"))
                            {
                                geometryPoint = ((GeometryPointSegment)geoTextileErrorListElement.Subject).StartPoint;
                            }

                            validationResult.Add(new ValidationResult(ValidationResultType.Error, "One of the point of " + ((GeometryPointSegment)geoTextileErrorListElement.Subject).Name + " is outside the geometry limits", geometryPoint, "All", "Outside geometry limits", this));
                        }
                        else
                        {
                            foreach (string invalidProperty in geoTextileErrorListElement.InvalidProperties)
                            {
                                bool isHorizontal = invalidProperty.Equals("StartX", StringComparison.Ordinal) || invalidProperty.Equals("EndX", StringComparison.Ordinal);
                                // A GeometryPoint entry here becomes the "same points" error with
                                // SAME_START_AND_END_POINT, which Repair answers by removing the
                                // geotextile from the model.
                                if (invalidProperty.Equals("GeometryPoint", StringComparison.Ordinal))
                                {
                                    validationResult.Add(new ValidationResult(ValidationResultType.Error, "Start point and End point values are same", geoTextileErrorListElement.Subject, "Geometry Point", SAME_START_AND_END_POINT, this));
                                }
                                else
                                {
                                    validationResult.Add(SetValidationResultText(geoTextileErrorListElement.Subject, "Geotextile", invalidProperty, isHorizontal, geoTextileErrorListElement.ID[geoTextileErrorListElement.InvalidProperties.IndexOf(invalidProperty)]));
                                }
                            }
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the nails.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateNails()
        {
            var validationResult = new List<IValidationResult>();
            if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.SlipPlaneMoreAngles || model.ModelOption == ModelOptions.UpliftVan)
            {
                foreach (Nail nail in model.Nails)
                {
                    validationResult.AddRange(Validator.Validate(nail));
                }

                // PopulateValidationResult refreshes every list first, so the nail results reflect
                // the model as it is now. X is the horizontal property, while Length and
                // NailHeadPoint carry zero and surface codes whose messages do not use the limit
                // text.
                validationResult.AddRange(PopulateValidationResult(nailErrorList, "Nail", "X"));
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the line loads.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateLineLoad()
        {
            var validationResult = new List<IValidationResult>();
            if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.SlipPlaneMoreAngles || model.ModelOption == ModelOptions.UpliftVan)
            {
                foreach (LineLoad lineLoad in model.LineLoads)
                {
                    validationResult.AddRange(Validator.Validate(lineLoad));
                }

                // Line loads are range-checked on X only, so every range message here uses the X
                // limit text.
                validationResult.AddRange(PopulateValidationResult(lineLoadErrorList, "Line Load", "X"));
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates uniform loads.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateUniformLoads()
        {
            var validationResult = new List<IValidationResult>();
            // Uniform loads are checked in more model options than the other loads, including
            // Spencer, PipingModel and HorizontalBalance.
            if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.Spencer || model.ModelOption == ModelOptions.SlipPlaneMoreAngles || model.ModelOption == ModelOptions.UpliftVan || model.ModelOption == ModelOptions.PipingModel || model.ModelOption == ModelOptions.HorizontalBalance)
            {
                foreach (UniformLoad uniformload in model.UniformLoads)
                {
                    validationResult.AddRange(Validator.Validate(uniformload));
                }

                // GetInvalidProperties range-checks both XStart and XEnd; XStart is the key passed
                // here as horizontal.
                validationResult.AddRange(PopulateValidationResult(uniformLoadErrorList, "Uniform Load", "XStart"));
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates Tree on Slope.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateTreeOnSlope()
        {
            var validationResult = new List<IValidationResult>();
            if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.SlipPlaneMoreAngles)
            {
                // A tree with zero wind force is not validated at all. During PopulateErrorList
                // the upper Z limit is raised to 10000000 for this object, so a Z above the real
                // geometry is flagged only past that value.
                if (model.TreeOnSlope != null && model.TreeOnSlope.WindForce != 0)
                {
                    validationResult.AddRange(Validator.Validate(model.TreeOnSlope));
                    PopulateErrorList();
                    if (ErrorInputTreeOnSlope.InvalidProperties != null)
                    {
                        foreach (string invalidProperty in ErrorInputTreeOnSlope.InvalidProperties)
                        {
                            bool isHorizontal = invalidProperty.Equals("X", StringComparison.Ordinal);
                            validationResult.Add(SetValidationResultText(ErrorInputTreeOnSlope.Subject, "Tree on slope", invalidProperty, isHorizontal, ErrorInputTreeOnSlope.ID[ErrorInputTreeOnSlope.InvalidProperties.IndexOf(invalidProperty)]));
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the earthquake.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateEarthquake()
        {
            var validationResults = new List<IValidationResult>();
            // Horizontal balance is the one model option left out of the earthquake check.
            if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.Spencer || model.ModelOption == ModelOptions.SlipPlaneMoreAngles || model.ModelOption == ModelOptions.UpliftVan || model.ModelOption == ModelOptions.PipingModel || model.ModelOption == ModelOptions.SpencerGeneralizedLimitEquilibrium)
            {
                if (model.Earthquake != null)
                {
                    validationResults.AddRange(Validator.Validate(model.Earthquake));
                }
            }

            return validationResults.ToArray();
        }

        /// <summary>
        /// Validates the probabilistic Defaults.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateProbabilisticDefaults()
        {
            var validationResult = new List<IValidationResult>();
            if (model.ProbabilisticDefaults != null)
            {
                validationResult.AddRange(Validator.Validate(model.ProbabilisticDefaults));
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the soil surfaces.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateSoilSurfaces()
        {
            var validationResult = new List<IValidationResult>();
            if (model.SoilProfile == null)
            {
                return validationResult.ToArray();
            }

            // Surfaces are checked only when there are any and automatic regeneration is on;
            // otherwise the result is empty.
            if (model.SoilProfile.Surfaces.Count > 0 && model.GeometryData.IsAutomaticRegeneration)
            {
                for (int i = 0; i < model.SoilProfile.Surfaces.Count; i++)
                {
                    SoilLayer2D soilLayer = model.SoilProfile.Surfaces[i];
                    if (soilLayer.Soil == null)
                    {
                        // With a default soil material available the result carries this repairer
                        // and NO_SOIL, so Repair can assign that material; without one, a plain
                        // error is returned that offers no repair.
                        if (model.SoilModel.DefaultStabilitySoilMaterial != null)
                        {
                            validationResult.Add(new ValidationResult(ValidationResultType.Error, soilLayer.Name + " does not have soil", soilLayer, "SoilMaterial", NO_SOIL, this));
                        }
                        else
                        {
                            validationResult.Add(new ValidationResult(ValidationResultType.Error, soilLayer.Name + " does not have soil", "Soil surface.", soilLayer));
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the properties.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateProperties()
        {
            var validationResult = new List<IValidationResult>();
            // Walks the public properties of this validator's runtime type and validates a
            // property by name only when one of the four names below is present, each under the
            // "Calculation options" category. MinimalRequiredDepth and StartValueSafetyFactor also
            // depend on the model option, and HalfSectionLength additionally needs end-section
            // friction in use with Bishop.
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                if (property.Name == "RequestedNumberOfSlices")
                {
                    validationResult.AddRange(Validator.ValidateProperty(this, "RequestedNumberOfSlices", "Calculation options"));
                }

                if (property.Name == "MinimalRequiredDepth")
                {
                    if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.UpliftVan || model.ModelOption == ModelOptions.SpencerGeneralizedLimitEquilibrium)
                    {
                        validationResult.AddRange(Validator.ValidateProperty(this, "MinimalRequiredDepth", "Calculation options"));
                    }
                }

                if (property.Name == "StartValueSafetyFactor")
                {
                    if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.UpliftVan)
                    {
                        validationResult.AddRange(Validator.ValidateProperty(this, "StartValueSafetyFactor", "Calculation options"));
                    }
                }

                if (property.Name.Equals("HalfSectionLength", StringComparison.Ordinal) && model.IsEndSectionFrictionUsed && model.ModelOption == ModelOptions.Bishop)
                {
                    validationResult.AddRange(Validator.ValidateProperty(this, "HalfSectionLength", "Calculation options"));
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the zone areas.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateZoneAreas()
        {
            var validationResult = new List<IValidationResult>();
            if (model.SoilProfile == null)
            {
                return validationResult.ToArray();
            }

            // Needs a soil profile, a zone plot and one of Bishop, SlipPlaneMoreAngles, UpliftVan
            // or PipingModel before anything is checked.
            if (model.HasZonePlot)
            {
                if (model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.SlipPlaneMoreAngles || model.ModelOption == ModelOptions.UpliftVan || model.ModelOption == ModelOptions.PipingModel)
                {
                    if (model.ZoneAreas != null)
                    {
                        validationResult.AddRange(Validator.Validate(model.ZoneAreas));
                        PopulateErrorList();
                        if (ZoneAreasErrorInput.InvalidProperties != null)
                        {
                            foreach (string invalidProperty in ZoneAreasErrorInput.InvalidProperties)
                            {
                                bool isHorizontal = false;
                                // These three names are compared with the X limits in
                                // GetInvalidProperties, so they take the X limit text; every other
                                // zone name takes the Z text.
                                if (invalidProperty == "DesignLevelInfluenceX" || invalidProperty == "RestProfileStartX" || invalidProperty == "LeftSideMinimalRoad")
                                {
                                    isHorizontal = true;
                                }

                                // DikeTableHeight may reach 20 above the geometry's upper Z limit,
                                // as GetInvalidProperties allows, so its message is built here
                                // with that raised bound instead of the shared limit text; with Z
                                // limits 0 to 15 the stated range ends at 35.
                                if (invalidProperty == "DikeTableHeight")
                                {
                                    validationResult.Add(new ValidationResult(ValidationResultType.Error, "Zone Areas data is invalid: Diketable height is outside limits" + GetUserValue(model.GeometryData.MinGeometryZ) + " to " + GetUserValue(model.GeometryData.MaxGeometryZ + 20), model.ZoneAreas, "DikeTableHeight", "Outside geometry", this));
                                }
                                else
                                {
                                    validationResult.Add(SetValidationResultText(ZoneAreasErrorInput.Subject, "Zone Areas", invalidProperty, isHorizontal, ZoneAreasErrorInput.ID[ZoneAreasErrorInput.InvalidProperties.IndexOf(invalidProperty)]));
                                }
                            }
                        }
                    }
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the intersection circle and surface line.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateIntersectionCircleAndSurfaceLine()
        {
            var validationResult = new List<IValidationResult>();
            // Without any soil surfaces there is nothing for the circles to cut, so no
            // intersection check is made.
            if (model.SoilProfile == null || model.SoilProfile.Surfaces.Count == 0)
            {
                return validationResult.ToArray();
            }

            if (model.SoilProfile != null && IsBishopVariant())
            {
                // Both points share the grid's left X, so GetDistance reduces to the vertical gap:
                // GridZBottom 6 and TangentLineZBottom 1 give radiusBottom 5, and the top radius
                // is found the same way.
                double radiusBottom = GetDistance(model.SlipCircle.SlipCircleGrid.GridXLeft, model.SlipCircle.SlipCircleGrid.GridZBottom, model.SlipCircle.SlipCircleGrid.GridXLeft, model.SlipCircle.SlipCircleTangentLine.TangentLineZBottom);

                // top
                double radiusTop = GetDistance(model.SlipCircle.SlipCircleGrid.GridXLeft, model.SlipCircle.SlipCircleGrid.GridZTop, model.SlipCircle.SlipCircleGrid.GridXLeft, model.SlipCircle.SlipCircleTangentLine.TangentLineZTop);
                // With a fixed point, the distances from the two top grid corners to it cap the
                // radii: the nearer one caps radiusBottom and the farther one caps radiusTop. For
                // distances 4 and 9 with radii 5 and 12, the radii become 4 and 9.
                if (model.SlipCircle.SlipCircleFixedPoint.UseFixedPoint)
                {
                    double distance1 = GetDistance(model.SlipCircle.SlipCircleGrid.GridXLeft, model.SlipCircle.SlipCircleGrid.GridZTop, model.SlipCircle.SlipCircleFixedPoint.XFixed, model.SlipCircle.SlipCircleFixedPoint.ZFixed);
                    double distance2 = GetDistance(model.SlipCircle.SlipCircleGrid.GridXRight, model.SlipCircle.SlipCircleGrid.GridZTop, model.SlipCircle.SlipCircleFixedPoint.XFixed, model.SlipCircle.SlipCircleFixedPoint.ZFixed);
                    double difference1 = Math.Min(distance1, distance2);
                    double difference2 = Math.Max(distance1, distance2);
                    radiusBottom = Math.Min(radiusBottom, difference1);
                    radiusTop = Math.Min(radiusTop, difference2);
                }

                GeometryPointString surfaceLine = model.GeometryData.SurfaceLine;
                // The error needs all four grid corners, each with its radius, to cut the surface
                // line fewer than two times; a single corner circle with two crossings is enough
                // to pass. The top corners use radiusTop and the bottom corners radiusBottom.
                if (LineHelper.IntersectionPointsWithCircle(model.SlipCircle.SlipCircleGrid.GridXLeft, model.SlipCircle.SlipCircleGrid.GridZTop, radiusTop, surfaceLine.Points).Count < 2 && LineHelper.IntersectionPointsWithCircle(model.SlipCircle.SlipCircleGrid.GridXRight, model.SlipCircle.SlipCircleGrid.GridZTop, radiusTop, surfaceLine.Points).Count < 2 && LineHelper.IntersectionPointsWithCircle(model.SlipCircle.SlipCircleGrid.GridXLeft, model.SlipCircle.SlipCircleGrid.GridZBottom, radiusBottom, surfaceLine.Points).Count < 2 && LineHelper.IntersectionPointsWithCircle(model.SlipCircle.SlipCircleGrid.GridXRight, model.SlipCircle.SlipCircleGrid.GridZBottom, radiusBottom, surfaceLine.Points).Count < 2)
                {
                    validationResult.Add(new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(model.SlipCircle.SlipCircleTangentLine, "Validation::NoIntersection")));
                }
            }

            if (model.SoilProfile != null && model.IsUpliftVan && model.SlipPlaneUpliftVan != null)
            {
                double tangentHeightBottom;
                double tangentHeightTop;
                // The Auto switch is read from model.SlipCircle. When it is set, the tangent
                // heights come from the boundary heights: the element Max returns gives the bottom
                // height and the element Min returns gives the top height.
                if (model.SlipCircle.Auto)
                {
                    tangentHeightBottom = model.SlipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Max().Height;
                    tangentHeightTop = model.SlipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Min().Height;
                }
                else
                {
                    tangentHeightBottom = model.SlipPlaneUpliftVan.SlipCircleTangentLine.TangentLineZBottom;
                    tangentHeightTop = model.SlipPlaneUpliftVan.SlipCircleTangentLine.TangentLineZTop;
                }

                // Left-grid radii are measured at the left grid's left X and right-grid radii at
                // the right grid's right X, each as a vertical gap to the chosen tangent height.
                double radiusBottomLeft = GetDistance(model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft, tangentHeightBottom);

                // top
                double radiusTopLeft = GetDistance(model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft, tangentHeightTop);
                double radiusBottomRight = GetDistance(model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight, model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom, model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight, tangentHeightBottom);

                // top
                double radiusTopRight = GetDistance(model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight, model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop, model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight, tangentHeightTop);
                GeometryPointString surfaceLine = model.GeometryData.SurfaceLine;
                // The && operators bind tighter than ||, so the error fires when both left-grid
                // circles fail to cut the surface twice or when both right-grid circles do. The
                // message text is read through model.SlipCircle's tangent line.
                if (LineHelper.IntersectionPointsWithCircle(model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop, radiusTopLeft, surfaceLine.Points).Count < 2 && LineHelper.IntersectionPointsWithCircle(model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom, radiusBottomLeft, surfaceLine.Points).Count < 2 || LineHelper.IntersectionPointsWithCircle(model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight, model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop, radiusTopRight, surfaceLine.Points).Count < 2 && LineHelper.IntersectionPointsWithCircle(model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight, model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom, radiusBottomRight, surfaceLine.Points).Count < 2)
                {
                    validationResult.Add(new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(model.SlipCircle.SlipCircleTangentLine, "Validation::NoIntersection")));
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates all sliding curves within surface line.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateAllSlidingCurvesWithinSurfaceLine()
        {
            var validationResult = new List<IValidationResult>();
            if (model.SoilProfile == null || model.SoilProfile.Surfaces.Count == 0)
            {
                return validationResult.ToArray();
            }

            if (model.SoilProfile != null && IsBishopVariant())
            {
                GeometryPointString surfaceLine = model.GeometryData.SurfaceLine;
                // The radius is the vertical span from the grid top to the tangent bottom, and it
                // is compared with the distance from a top grid corner to the surface point at the
                // geometry's edge.
                double radius = Math.Abs(model.SlipCircle.SlipCircleGrid.GridZTop - model.SlipCircle.SlipCircleTangentLine.TangentLineZBottom);
                double x = model.SlipCircle.SlipCircleGrid.GridXLeft - model.GeometryData.Left;
                double z = model.SlipCircle.SlipCircleGrid.GridZTop - surfaceLine.GetZAtX(model.GeometryData.Left);
                // Squares are compared to avoid a square root. Example: GridXLeft 5, Left 0,
                // GridZTop 12 and surface height 4 at the left edge give x 5, z 8 and 89; with
                // TangentLineZBottom -2 the radius is 14, 196 exceeds 89, and the warning is
                // added.
                if ((radius * radius) > ((x * x) + (z * z)))
                {
                    validationResult.Add(new ValidationResult(ValidationResultType.Warning, LocalizationManager.GetTranslatedText(GetType(), "NoIntersectionForAllSlidingPlanes")));
                }

                // The right side repeats the test from the grid's right X to the geometry's right
                // edge, so both warnings, with the same text, can appear together.
                double xRight = model.SlipCircle.SlipCircleGrid.GridXRight - model.GeometryData.Right;
                double zRight = model.SlipCircle.SlipCircleGrid.GridZTop - surfaceLine.GetZAtX(model.GeometryData.Right);
                if ((radius * radius) > ((xRight * xRight) + (zRight * zRight)))
                {
                    validationResult.Add(new ValidationResult(ValidationResultType.Warning, LocalizationManager.GetTranslatedText(GetType(), "NoIntersectionForAllSlidingPlanes")));
                }
            }

            if (model.SoilProfile != null && model.IsUpliftVan && model.SlipPlaneUpliftVan != null)
            {
                GeometryPointString surfaceLine = model.GeometryData.SurfaceLine;
                // The uplift-van radius takes its top height from model.SlipCircle's grid and its
                // bottom from the uplift-van tangent line, while the corners come from the
                // uplift-van left and right grids.
                double radius = Math.Abs(model.SlipCircle.SlipCircleGrid.GridZTop - model.SlipPlaneUpliftVan.SlipCircleTangentLine.TangentLineZBottom);
                double x = model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft - model.GeometryData.Left;
                double z = model.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop - surfaceLine.GetZAtX(model.GeometryData.Left);
                if ((radius * radius) > ((x * x) + (z * z)))
                {
                    validationResult.Add(new ValidationResult(ValidationResultType.Warning, LocalizationManager.GetTranslatedText(GetType(), "NoIntersectionForAllSlidingPlanes")));
                }

                double xRight = model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight - model.GeometryData.Right;
                double zRight = model.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop - surfaceLine.GetZAtX(model.GeometryData.Right);
                if ((radius * radius) > ((xRight * xRight) + (zRight * zRight)))
                {
                    validationResult.Add(new ValidationResult(ValidationResultType.Warning, LocalizationManager.GetTranslatedText(GetType(), "NoIntersectionForAllSlidingPlanes")));
                }
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the tangent line.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidateTangentLine()
        {
            var validationResult = new List<IValidationResult>();

            // Bishop variants take precedence; any other model is checked only when IsUpliftVan is
            // set, and then through the uplift-van tangent line.
            if (IsBishopVariant())
            {
                validationResult.AddRange(GetTangentLineValidationErrors(model.SlipCircle.SlipCircleTangentLine));
            }
            else if (model.IsUpliftVan)
            {
                validationResult.AddRange(GetTangentLineValidationErrors(model.SlipPlaneUpliftVan.SlipCircleTangentLine));
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the Presence Of TrafficLoad.
        /// </summary>
        /// <returns>ValidationResult List.</returns>
        public IValidationResult[] ValidatePresenceOfTrafficLoad()
        {
            var validationResult = new List<IValidationResult>();
            SurfaceLine2 surfaceLine = model.SurfaceLine2;
            // A warning is raised when either traffic load characteristic point is missing from
            // the surface line; it carries no repair ID.
            if (!surfaceLine.IsDefined(CharacteristicPointType.TrafficLoadOutside) || !surfaceLine.IsDefined(CharacteristicPointType.TrafficLoadInside))
            {
                string errorMessage = LocalizationManager.GetTranslatedText(typeof(SurfaceLine2), "TrafficLoadNotPresent");
                validationResult.Add(new ValidationResult(ValidationResultType.Warning, errorMessage, this));
            }

            return validationResult.ToArray();
        }

        /// <summary>
        /// Validates the preconsolidation stresses.
        /// </summary>
        /// <returns>ValidationResult List</returns>
        public IValidationResult[] ValidatePreconsolidationStresses()
        {
            // Results come entirely from the preconsolidation validator created in the
            // constructor.
            return preConsolidationStressListValidator.Validate();
        }

        /// <summary>
        /// Builds one user-facing result from a raw code. It starts with the code as both text and
        /// ID and this instance as repairer, so codes outside the switch, such as AT_SAME_POINT,
        /// keep that bare code as their text.
        /// </summary>
        private IValidationResult SetValidationResultText(object inValidObject, string scope, string property, bool isHorizontal, string invalidType)
        {
            var validationError = new ValidationResult(ValidationResultType.Error, invalidType, inValidObject, property, invalidType, this);

            switch (invalidType)
            {
                case LESS_THAN_MIN:
                case GREATER_THAN_MAX:
                    // The property and code are also added to the result's own property and ID
                    // lists, so the result itself names what Repair should act on.
                    validationError.AddPropertyAndID(property, invalidType);
                    // Both limit texts come from PopulateErrorList, which must have run before
                    // this method for the message to show the limits.
                    string recommendation = isHorizontal ? isOutsideGeometryX : isOutsideGeometryZ;
                    // A bare GeometryPoint, such as a slip plane or reference level point, is
                    // reported as a warning whose subject becomes its owner, and the owner's
                    // ToString is lowercased into the text. The exact type test means subclasses
                    // of GeometryPoint take the branches below.
                    if (inValidObject.GetType() == typeof(GeometryPoint))
                    {
                        var owner = ((GeometryPoint)inValidObject).Owner;
                        string entity = owner.ToString().ToLower();
                        validationError.Text = string.Format("{0} {1} data is invalid : {2} {3}.", "GeometryPoint", entity, property, recommendation);
                        validationError.MessageType = ValidationResultType.Warning;
                        validationError.Subject = ((GeometryPoint)inValidObject).Owner;
                    }
                    else if (inValidObject is IGeometryObject)
                    {
                        // Geometry objects are named by their Name; anything else falls back to
                        // ToString in the last branch.
                        validationError.Text = ((IGeometryObject)inValidObject).Name + " data is invalid : " + property + " " + recommendation;
                    }
                    else
                    {
                        validationError.Text = inValidObject + " data is invalid : " + property + " " + recommendation;
                    }

                    break;
                case NOTINCREASING:
                    validationError.AddPropertyAndID(property, NOTINCREASING);
                    // This code is only produced for points on a reference level line or slip
                    // plane, so the subject is cast to GeometryPoint for its Description.
                    validationError.Text = ((GeometryPoint)inValidObject).Description + " " + ((IGeometryObject)inValidObject).Name + " data is invalid : " + property + " value not in increasing order";
                    break;
                case CANNOT_BE_ZERO:
                    validationError.AddPropertyAndID(property, CANNOT_BE_ZERO);
                    validationError.Text = string.Format("{0} data is invalid : {1} value cannot be zero", ((IGeometryObject)inValidObject).Name, property);
                    break;
                case NOT_ON_SURFACE:
                    validationError.AddPropertyAndID(property, NOT_ON_SURFACE);
                    validationError.Text = string.Format("{0} data is invalid : {1} is not on the surface", ((IGeometryObject)inValidObject).Name, property);
                    break;
            }

            return validationError;
        }

        /// <summary>
        /// Refreshes every list, then iterates a snapshot of the given list. Callers pass the same
        /// field lists that PopulateErrorList refills, so the snapshot holds the fresh entries.
        /// Codes other than the five handled here produce nothing.
        /// </summary>
        private IEnumerable<IValidationResult> PopulateValidationResult(IEnumerable<IValidationResult> errorInputList, string scope, string propertyKey)
        {
            var validationResult = new List<IValidationResult>();

            PopulateErrorList();

            foreach (IValidationResult errorResult in errorInputList.ToArray())
            {
                var errorInputList1 = (ValidationResult)errorResult;
                foreach (string invalidProperty in errorInputList1.InvalidProperties)
                {
                    // Only the property equal to propertyKey uses the X limit text; with key X, a
                    // Z flag on the same point gets the Z text.
                    bool isHorizontal = invalidProperty == propertyKey;

                    // IndexOf maps the name back to its code in the parallel ID list, and the
                    // switch forwards only the recognized codes.
                    int index = errorInputList1.InvalidProperties.IndexOf(invalidProperty);
                    switch (errorInputList1.ID[index])
                    {
                        case LESS_THAN_MIN:
                        case GREATER_THAN_MAX:
                            validationResult.Add(SetValidationResultText(errorInputList1.Subject, scope, invalidProperty, isHorizontal, errorInputList1.ID[index]));
                            break;
                        case NOTINCREASING:
                            validationResult.Add(SetValidationResultText(errorInputList1.Subject, scope, invalidProperty, isHorizontal, errorInputList1.ID[index]));
                            break;
                        case CANNOT_BE_ZERO:
                            validationResult.Add(SetValidationResultText(errorInputList1.Subject, scope, invalidProperty, isHorizontal, errorInputList1.ID[index]));
                            break;
                        case NOT_ON_SURFACE:
                            validationResult.Add(SetValidationResultText(errorInputList1.Subject, scope, invalidProperty, isHorizontal, errorInputList1.ID[index]));
                            break;
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// An iterator, so the checks run only as the caller enumerates; AddRange in
        /// ValidateTangentLine does that at once.
        /// </summary>
        private IEnumerable<IValidationResult> GetTangentLineValidationErrors(SlipCircleTangentLine slipCircleTangentLine)
        {
            // With TangentLineNumber 1, top and bottom must be almost equal by AlmostEquals; top
            // 3.0 with bottom 2.5 yields this error.
            if (slipCircleTangentLine.TangentLineNumber == 1 && !slipCircleTangentLine.TangentLineZTop.AlmostEquals(slipCircleTangentLine.TangentLineZBottom))
            {
                yield return new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(slipCircleTangentLine, "Validation::TangentLineNotValid"));
            }

            // Independent of the count, a top below the bottom is always an error, so one line can
            // yield two errors.
            if (slipCircleTangentLine.TangentLineZTop < slipCircleTangentLine.TangentLineZBottom)
            {
                yield return new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(slipCircleTangentLine, "Validation::TangentLineBottomHigherThanTop"));
            }

            // A tangent line count of 0 is accepted only with a fixed point in use, and that fixed
            // point is read from model.SlipCircle whichever tangent line was passed in.
            if (slipCircleTangentLine.TangentLineNumber == 0)
            {
                if (model.SlipCircle.SlipCircleFixedPoint == null || !model.SlipCircle.SlipCircleFixedPoint.UseFixedPoint)
                {
                    yield return new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(slipCircleTangentLine, "Validation::NoTangentLineNoFixedPoint"));
                }
            }
        }

        /// <summary>
        /// Converts an internal value to the user's length unit, rounds it to three decimals and
        /// appends the unit string; a converted 12.34567 prints as 12.346 followed by the unit.
        /// </summary>
        private string GetUserValue(double value)
        {
            string lengthUnit = UnitsManager.GetUserUnitString(UnitType.LengthMillimeter);
            return Math.Round(UnitsManager.GetUserValue(UnitType.LengthMillimeter, value), 3) + " " + lengthUnit;
        }

        /// <summary>
        /// Everything is cleared first, so a model lacking a soil profile ends with empty lists and
        /// cleared single results, and the limit texts keep their previous values.
        /// </summary>
        private void PopulateErrorList()
        {
            forbiddenLineErrorList.Clear();
            geoTextileErrorList.Clear();
            slipPlaneErrorList.Clear();
            lineLoadErrorList.Clear();
            nailErrorList.Clear();
            uniformLoadErrorList.Clear();
            referenceLevelLineErrorList.Clear();
            ZoneAreasErrorInput.ClearValidationResult();
            ErrorInputSlipCircle.ClearValidationResult();
            ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine.ClearValidationResult();
            ErrorInputSlipPlaneUpliftVanRightGrid.ClearValidationResult();
            ErrorInputTreeOnSlope.ClearValidationResult();
            if (model.SoilProfile == null)
            {
                return;
            }

            // The limits are refreshed before the texts and every range check; all later checks
            // compare against MinGeometryX, MaxGeometryX, MinGeometryZ and MaxGeometryZ as they
            // stand at that moment.
            model.GeometryData.UpdateMinMax();
            // With X limits 0 and 50 in the user's unit this gives " is outside geometry limits (0
            // unit to 50 unit )", with each value formatted by GetUserValue.
            isOutsideGeometryX = " is outside geometry limits (" + GetUserValue(model.GeometryData.MinGeometryX) + " to " + GetUserValue(model.GeometryData.MaxGeometryX) + " )";
            isOutsideGeometryZ = " is outside geometry limits (" + GetUserValue(model.GeometryData.MinGeometryZ) + " to " + GetUserValue(model.GeometryData.MaxGeometryZ) + " )";

            // Populate error list by checking the properities of all the forbidden lines.
            foreach (ForbiddenLines forbiddenLine in model.ForbiddenLinesList)
            {
                forbiddenLineErrorList.Add(GetInvalidProperties(forbiddenLine));
            }

            // Populate error list by checking the properities of all the Geotextiles.
            foreach (Geotextile geotextile in model.Geotextiles)
            {
                geoTextileErrorList.Add(GetInvalidProperties(geotextile));
            }

            // Populate error list by checking the properities of all the SlipPlaneError.
            foreach (SlipPlane slipPlane in model.SlipPlanes)
            {
                // Each point is validated separately, and GetInvalidProperties finds the point's
                // plane and position itself to check ordering.
                foreach (GeometryPoint geomPoint in slipPlane.Points)
                {
                    slipPlaneErrorList.Add(GetInvalidProperties(geomPoint));
                }
            }

            // Populate error list by checking the properities of all the ReferenceLevelLine Error.
            if (model.ReferenceLevelLine != null)
            {
                // Reference level points are checked for range and for order against the previous
                // point on the line.
                foreach (GeometryPoint geomPoint in model.ReferenceLevelLine.Points)
                {
                    referenceLevelLineErrorList.Add(GetInvalidProperties(geomPoint));
                }
            }

            // Populate error list by checking the properities of all the LineLoadError.
            foreach (LineLoad lineLoad in model.LineLoads)
            {
                lineLoadErrorList.Add(GetInvalidProperties(lineLoad));
            }

            // Populate error list by checking the properities of all the nails.
            foreach (Nail nail in model.Nails)
            {
                nailErrorList.Add(GetInvalidProperties(nail));
            }

            // Populate error list by checking the properities of all the UniformLoadError.
            foreach (UniformLoad uniformLoad in model.UniformLoads)
            {
                uniformLoadErrorList.Add(GetInvalidProperties(uniformLoad));
            }

            // Populate error list by checking the properities of the ErrorInputSlipCircle.
            if (model.SlipCircle != null)
            {
                // The single results are replaced with new instances here rather than filled, so
                // the earlier ClearValidationResult calls only matter when the object is absent.
                ErrorInputSlipCircle = GetInvalidProperties(model.SlipCircle);
            }

            // Populate error list by checking the properities of the HorizontalInputError.
            if (model.HorizontalBalance != null)
            {
                HorizontalInputErrorInput = GetInvalidProperties(model.HorizontalBalance);
            }

            // Populate error list by checking the properities of the ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine.
            if (model.SlipPlaneUpliftVan != null)
            {
                // Raising the upper Z limit to 10000000 before the uplift-van checks means grid
                // and tangent Z values above the geometry are not flagged; UpdateMinMax is then
                // called again so the later checks work from the refreshed limits.
                model.GeometryData.MaxGeometryZ = 10000000;
                ErrorInputSlipPlaneUpliftVanLeftGridAndTangentLine = GetInvalidProperties(model.SlipPlaneUpliftVan);
                ErrorInputSlipPlaneUpliftVanRightGrid = GetInvalidProperties(model.SlipPlaneUpliftVan.SlipPlaneRightGrid);
                model.GeometryData.UpdateMinMax();
            }

            // Populate error list by checking the properities of the ErrorInputTreeOnSlope.
            if (model.TreeOnSlope != null)
            {
                // The same raise and refresh is applied around the tree check, so only a Z below
                // the minimum is realistically flagged for the tree.
                model.GeometryData.MaxGeometryZ = 10000000;
                ErrorInputTreeOnSlope = GetInvalidProperties(model.TreeOnSlope);
                model.GeometryData.UpdateMinMax();
            }

            // Populate error list by checking the properities of the ZoneAreasError.
            if (model.ZoneAreas != null)
            {
                // Zone areas are checked last; GetInvalidProperties adjusts the upper Z limit by
                // 20 around the dike table height itself.
                ZoneAreasErrorInput = GetInvalidProperties(model.ZoneAreas);
            }
        }

        /// <summary>
        /// Returns a raw result whose InvalidProperties and ID lists run in parallel, one entry per
        /// problem, with this instance as repairer. Subject is set to the given object even when it
        /// is null or of an unlisted type, in which case no entries are added.
        /// </summary>
        private IValidationResult GetInvalidProperties(object objectToBeValidated)
        {
            var result = new ValidationResult();
            result.Repairer = this;
            if (objectToBeValidated != null)
            {
                // Dispatch is on the exact runtime type's full name, so subclasses fall to
                // default. Several cases read the object to check from model rather than from the
                // argument.
                switch (objectToBeValidated.GetType().ToString())
                {
                    case "Quarovan.WTIStability.PressurePerLength": // LineLoad
                        var lineLoad = objectToBeValidated as LineLoad;
                        // A line load is range-checked on its X only.
                        WriteInvalidPropertiesOutsideGeometry(ref result, lineLoad, "X", true);
                        break;
                    case "Quarovan.WTIStability.UniformLoad": // UniformLoad
                        var uniformLoad = objectToBeValidated as UniformLoad;
                        // A uniform load is range-checked on both of its X ends, each adding its
                        // own entry.
                        WriteInvalidPropertiesOutsideGeometry(ref result, uniformLoad, "XStart", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, uniformLoad, "XEnd", true);
                        break;
                    case "Quarovan.WTIStability.Nail":
                        var nail = objectToBeValidated as Nail;
                        if (nail != null)
                        {
                            WriteInvalidPropertiesOutsideGeometry(ref result, nail, "X", true);
                            // Lengths below 0.001 count as zero, so 0.0005 adds a Length entry
                            // with CANNOT_BE_ZERO.
                            if (nail.Length < 0.001)
                            {
                                result.AddPropertyAndID("Length", CANNOT_BE_ZERO);
                            }

                            // The head must lie within 0.001 of the surface height at its X; with
                            // no surfaces in the geometry this check is skipped.
                            if (model.GeometryData.Surfaces.Count > 0 && Math.Abs(model.GeometryData.GetSurfaceHeight(nail.NailHeadPoint.X) - nail.NailHeadPoint.Z) > 0.001)
                            {
                                result.AddPropertyAndID("NailHeadPoint", NOT_ON_SURFACE);
                            }
                        }

                        break;
                    case "Quarovan.WTIStability.Geotextile":
                        var geotextile = objectToBeValidated as Geotextile;
                        // Each of the four coordinates adds its own entry when outside the limits,
                        // which gives ValidateGeotextile the names it classifies.
                        WriteInvalidPropertiesOutsideGeometry(ref result, geotextile, "StartX", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, geotextile, "EndX", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, geotextile, "StartZ", false);
                        WriteInvalidPropertiesOutsideGeometry(ref result, geotextile, "EndZ", false);
                        // Both ends within 0.0001 in X and in Z count as one point, recorded under
                        // the name GeometryPoint.
                        if (Math.Abs(geotextile.StartX - geotextile.EndX) < 0.0001 && Math.Abs(geotextile.StartZ - geotextile.EndZ) < 0.0001)
                        {
                            result.AddPropertyAndID("GeometryPoint", AT_SAME_POINT);
                        }

                        break;
                    case "Quarovan.WTIStability.ForbiddenLines":
                        var forbiddenLine = objectToBeValidated as ForbiddenLines;
                        // The forbidden line gets the same four coordinate checks and same-point
                        // test as a geotextile.
                        WriteInvalidPropertiesOutsideGeometry(ref result, forbiddenLine, "StartX", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, forbiddenLine, "EndX", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, forbiddenLine, "StartZ", false);
                        WriteInvalidPropertiesOutsideGeometry(ref result, forbiddenLine, "EndZ", false);
                        if (Math.Abs(forbiddenLine.StartX - forbiddenLine.EndX) < 0.0001 && Math.Abs(forbiddenLine.StartZ - forbiddenLine.EndZ) < 0.0001)
                        {
                            result.AddPropertyAndID("GeometryPoint", AT_SAME_POINT);
                        }

                        break;
                    case "Quarovan.Geometry.GeometryPoint":
                        var geomPoint = objectToBeValidated as GeometryPoint;
                        // A point on the reference level line is checked for X range, order
                        // against its predecessor, and Z range.
                        if (model.ReferenceLevelLine != null && model.ReferenceLevelLine.Points.Contains(geomPoint))
                        {
                            int geomPointIndex = model.ReferenceLevelLine.Points.IndexOf(geomPoint);

                            // OutsideGeometryAlone is called a second time below with the same
                            // arguments to tell the two range codes apart.
                            if (OutsideGeometryAlone(geomPoint, "X", true) != "UnKnown")
                            {
                                if (OutsideGeometryAlone(geomPoint, "X", true) == LESS_THAN_MIN)
                                {
                                    result.AddPropertyAndID("X", LESS_THAN_MIN);
                                }
                                else
                                {
                                    result.AddPropertyAndID("X", GREATER_THAN_MAX);
                                }
                            }

                            if (geomPointIndex > 0)
                            {
                                // A predecessor with larger X gives NOTINCREASING, for example
                                // (3.0, 1.0) before (2.5, 1.0); equal X and Z within 0.0001 give
                                // AT_SAME_POINT instead. Equal X with different Z adds neither.
                                if (model.ReferenceLevelLine.Points[geomPointIndex - 1].X > geomPoint.X)
                                {
                                    result.AddPropertyAndID("X", NOTINCREASING);
                                }
                                else if (Math.Abs(model.ReferenceLevelLine.Points[geomPointIndex - 1].X - geomPoint.X) < 0.0001 && Math.Abs(model.ReferenceLevelLine.Points[geomPointIndex - 1].Z - geomPoint.Z) < 0.0001)
                                {
                                    result.AddPropertyAndID("X", AT_SAME_POINT);
                                }
                            }

                            WriteInvalidPropertiesOutsideGeometry(ref result, geomPoint, "Z", false);
                        }

                        // This block runs even after the reference level block, so a point found
                        // in both places collects entries from both.
                        if (model.SlipPlanes.Count > 0)
                        {
                            int index = -1;
                            int slipPlaneIndex = -1;
                            bool shouldValidate = false;
                            if (model.SlipPlanes[0].Points.Contains(geomPoint))
                            {
                                index = model.SlipPlanes[0].Points.IndexOf(geomPoint);
                                slipPlaneIndex = 0;
                                shouldValidate = true;
                            }
                            else
                            {
                                // The second plane is searched only when there are exactly two
                                // slip planes.
                                if (model.SlipPlanes.Count == 2 && model.SlipPlanes[1].Points.Contains(geomPoint))
                                {
                                    index = model.SlipPlanes[1].Points.IndexOf(geomPoint);
                                    slipPlaneIndex = 1;
                                    shouldValidate = true;
                                }
                            }

                            // The break leaves the switch, so a point on no searched slip plane
                            // keeps only its reference level entries, if any, and then gets its
                            // Subject set.
                            if (!shouldValidate)
                            {
                                break;
                            }

                            if (OutsideGeometryAlone(geomPoint, "X", true) != "UnKnown")
                            {
                                if (OutsideGeometryAlone(geomPoint, "X", true) == LESS_THAN_MIN)
                                {
                                    result.AddPropertyAndID("X", LESS_THAN_MIN);
                                }
                                else
                                {
                                    result.AddPropertyAndID("X", GREATER_THAN_MAX);
                                }
                            }

                            // Order is checked only from the second point on, so the first point
                            // of a plane can never get NOTINCREASING or AT_SAME_POINT; Repair's
                            // copy from the previous point relies on that.
                            if (index > 0)
                            {
                                if (model.SlipPlanes[slipPlaneIndex].Points[index - 1].X > geomPoint.X)
                                {
                                    result.AddPropertyAndID("X", NOTINCREASING);
                                }
                                else if (Math.Abs(model.SlipPlanes[slipPlaneIndex].Points[index - 1].X - geomPoint.X) < 0.0001 && Math.Abs(model.SlipPlanes[slipPlaneIndex].Points[index - 1].Z - geomPoint.Z) < 0.0001)
                                {
                                    result.AddPropertyAndID("X", AT_SAME_POINT);
                                }
                            }

                            WriteInvalidPropertiesOutsideGeometry(ref result, geomPoint, "Z", false);
                        }

                        break;
                    case "Quarovan.WTIStability.SlipCircle":
                        // The slip circle case reads model.SlipCircle rather than the argument;
                        // the fixed point coordinates are checked only while UseFixedPoint is set.
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipCircle.SlipCircleTangentLine, "TangentLineZTop", false);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipCircle.SlipCircleTangentLine, "TangentLineZBottom", false);
                        if (model.SlipCircle.SlipCircleFixedPoint.UseFixedPoint)
                        {
                            WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipCircle.SlipCircleFixedPoint, "XFixed", true);
                            WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipCircle.SlipCircleFixedPoint, "ZFixed", false);
                        }

                        break;
                    case "Quarovan.WTIStability.HorizontalBalance":
                        // Horizontal balance X bounds use the X limits and its Z bounds the Z
                        // limits.
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.HorizontalBalance, "XLeft", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.HorizontalBalance, "XRight", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.HorizontalBalance, "ZBottom", false);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.HorizontalBalance, "ZTop", false);
                        break;
                    case "Quarovan.WTIStability.SlipPlaneUpliftVan":
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid, "GridXLeft", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid, "GridXRight", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid, "GridZTop", false);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneLeftGrid, "GridZBottom", false);
                        // The tangent line Z values are checked only when the tangent line is
                        // automatic at boundaries.
                        if (model.SlipPlaneUpliftVan.SlipPlaneTangentLine.AutomaticAtBoundaries)
                        {
                            WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneTangentLine, "TangentLineZTop", false);
                            WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneTangentLine, "TangentLineZBottom", false);
                        }

                        break;
                    case "Quarovan.WTIStability.SlipCircleGrid":
                        // This case always checks the uplift-van right grid from the model,
                        // whichever SlipCircleGrid instance was passed.
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneRightGrid, "GridXLeft", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneRightGrid, "GridXRight", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneRightGrid, "GridZTop", false);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.SlipPlaneUpliftVan.SlipPlaneRightGrid, "GridZBottom", false);
                        break;
                    case "Quarovan.WTIStability.TreeOnSlope":
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.TreeOnSlope, "X", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.TreeOnSlope, "Z", false);
                        break;
                    case "Quarovan.WTIStability.ZoneAreas":
                        // The upper Z limit is raised by 20 just for DikeTableHeight and lowered
                        // again right after, so with a maximum of 15 the height may reach 35 while
                        // every other zone value still stops at 15.
                        model.GeometryData.MaxGeometryZ = model.GeometryData.MaxGeometryZ + 20;
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.ZoneAreas, "DikeTableHeight", false);
                        model.GeometryData.MaxGeometryZ = model.GeometryData.MaxGeometryZ - 20;
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.ZoneAreas, "RestProfileStartX", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.ZoneAreas, "DesignLevelInfluenceX", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.ZoneAreas, "DesignLevelInfluenceY", false);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.ZoneAreas, "LeftSideMinimalRoad", true);
                        WriteInvalidPropertiesOutsideGeometry(ref result, model.ZoneAreas, "RightSideMinimalRoad", true);
                        break;
                    default:
                        break;
                }
            }

            result.Subject = objectToBeValidated;
            return result;
        }

        /// <summary>
        /// Adds at most one entry for the property: LESS_THAN_MIN or GREATER_THAN_MAX, and nothing
        /// when the value is within the limits.
        /// </summary>
        private void WriteInvalidPropertiesOutsideGeometry(ref ValidationResult result, object objectToBeValidated, string property, bool isHorizontal)
        {
            if (OutsideGeometryAlone(objectToBeValidated, property, isHorizontal) != "UnKnown")
            {
                if (OutsideGeometryAlone(objectToBeValidated, property, isHorizontal) == LESS_THAN_MIN)
                {
                    result.AddPropertyAndID(property, LESS_THAN_MIN);
                }
                else
                {
                    result.AddPropertyAndID(property, GREATER_THAN_MAX);
                }
            }
        }

        /// <summary>
        /// Returns LESS_THAN_MIN, GREATER_THAN_MAX or the marker "UnKnown" for a value inside the
        /// limits. Nothing is flagged while the geometry's TopPoint reports no surfaces.
        /// </summary>
        private string OutsideGeometryAlone(object objectTobeValidated, string property, bool isMinMaxHorizontal)
        {
            if (model.GeometryData.TopPoint.SurfaceCount > 0)
            {
                // The named public property is read by reflection and converted to double. The
                // comparisons are strict: with X limits 0 and 100, -2 gives LESS_THAN_MIN, 100
                // passes, and 100.5 gives GREATER_THAN_MAX.
                double value = Convert.ToDouble(objectTobeValidated.GetType().GetProperty(property).GetValue(objectTobeValidated, null));
                if (isMinMaxHorizontal)
                {
                    if (value < model.GeometryData.MinGeometryX)
                    {
                        return LESS_THAN_MIN;
                    }

                    if (value > model.GeometryData.MaxGeometryX)
                    {
                        return GREATER_THAN_MAX;
                    }
                }
                else
                {
                    if (value < model.GeometryData.MinGeometryZ)
                    {
                        return LESS_THAN_MIN;
                    }

                    if (value > model.GeometryData.MaxGeometryZ)
                    {
                        return GREATER_THAN_MAX;
                    }
                }
            }

            return "UnKnown";
        }

        /// <summary>
        /// Subjects are compared by reference, so only the same point instance matches, not an
        /// equal copy.
        /// </summary>
        private static bool IsPointValid(IEnumerable<IValidationResult> errorList, GeometryPoint pointToBeValidated, string property)
        {
            foreach (ValidationResult errorOfPoint in errorList)
            {
                if (errorOfPoint.Subject == pointToBeValidated)
                {
                    foreach (string invalidProperty in errorOfPoint.InvalidProperties)
                    {
                        if (invalidProperty == property)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Stretches the line across the full range on one axis while keeping its direction: with X
        /// limits 0 and 100, StartX 120 and EndX -10 become 100 and 0.
        /// </summary>
        private void SetMinMaxToForbiddenLine(bool isX, ForbiddenLines forbiddenLine)
        {
            if (isX && forbiddenLine.StartX < forbiddenLine.EndX)
            {
                forbiddenLine.StartX = model.GeometryData.MinGeometryX;
                forbiddenLine.EndX = model.GeometryData.MaxGeometryX;
            }
            else if (isX)
            {
                forbiddenLine.StartX = model.GeometryData.MaxGeometryX;
                forbiddenLine.EndX = model.GeometryData.MinGeometryX;
            }
            else if (forbiddenLine.StartZ < forbiddenLine.EndZ)
            {
                forbiddenLine.StartZ = model.GeometryData.MinGeometryZ;
                forbiddenLine.EndZ = model.GeometryData.MaxGeometryZ;
            }
            else
            {
                forbiddenLine.StartZ = model.GeometryData.MaxGeometryZ;
                forbiddenLine.EndZ = model.GeometryData.MinGeometryZ;
            }
        }

        /// <summary>
        /// The same full-range stretch for a geotextile, used when it crosses both limits or is
        /// longer than the range.
        /// </summary>
        private void SetMinMaxToGeotextile(bool isX, Geotextile geotextile)
        {
            if (isX && geotextile.StartX < geotextile.EndX)
            {
                geotextile.StartX = model.GeometryData.MinGeometryX;
                geotextile.EndX = model.GeometryData.MaxGeometryX;
            }
            else if (isX)
            {
                geotextile.StartX = model.GeometryData.MaxGeometryX;
                geotextile.EndX = model.GeometryData.MinGeometryX;
            }
            else if (geotextile.StartZ < geotextile.EndZ)
            {
                geotextile.StartZ = model.GeometryData.MinGeometryZ;
                geotextile.EndZ = model.GeometryData.MaxGeometryZ;
            }
            else
            {
                geotextile.StartZ = model.GeometryData.MaxGeometryZ;
                geotextile.EndZ = model.GeometryData.MinGeometryZ;
            }
        }

        /// <summary>
        /// Snaps a coordinate to the minimum when it is below it and to the maximum otherwise, so
        /// it should only be called for a coordinate already found outside the limits.
        /// </summary>
        private void SetValueOfPoint(bool isValueX, GeometryPoint geomPoint)
        {
            if (isValueX)
            {
                if (geomPoint.X < model.GeometryData.MinGeometryX)
                {
                    geomPoint.X = model.GeometryData.MinGeometryX;
                }
                else
                {
                    geomPoint.X = model.GeometryData.MaxGeometryX;
                }
            }
            else
            {
                if (geomPoint.Z < model.GeometryData.MinGeometryZ)
                {
                    geomPoint.Z = model.GeometryData.MinGeometryZ;
                }
                else
                {
                    geomPoint.Z = model.GeometryData.MaxGeometryZ;
                }
            }
        }

        /// <summary>
        /// Euclidean distance between two points; callers pass equal X values to get a vertical
        /// gap.
        /// </summary>
        private double GetDistance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt(((x1 - x2) * (x1 - x2)) + ((y1 - y2) * (y1 - y2)));
        }

        /// <summary>
        /// The three options that use a slip circle with grid, tangent line and optional fixed
        /// point.
        /// </summary>
        private bool IsBishopVariant()
        {
            return model.ModelOption == ModelOptions.Bishop || model.ModelOption == ModelOptions.SlipPlaneMoreAngles || model.ModelOption == ModelOptions.SpencerGeneralizedLimitEquilibrium;
        }

        #region IRepairer Members

        /// <summary>
        /// Repairs the invalid element.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <param name="property">The property.</param>
        /// <param name="id">The id.</param>
        public void Repair(object subject, string property, string id)
        {
            // Any exception thrown while repairing is caught and discarded, so the method returns
            // without reporting whether the repair happened.
            try
            {
                switch (id)
                {
                    // "Outside geometry limits" comes from the whole-object and single-end reports
                    // in the forbidden line and geotextile checks, and the two range codes come
                    // from per-property messages.
                    case "Outside geometry limits":
                    case LESS_THAN_MIN:
                    case GREATER_THAN_MAX:
                        // Line loads are matched with is and so include subclasses, while the
                        // later branches compare exact types.
                        if (subject is LineLoad)
                        {
                            // The line load's point has its X snapped to the nearer violated
                            // limit.
                            SetValueOfPoint(true, ((LineLoad)subject).LineLoadPoint);
                        }
                        else if (subject.GetType() == typeof(UniformLoad))
                        {
                            // A value above the maximum becomes the maximum and anything else
                            // becomes the minimum; each single-coordinate branch below follows the
                            // same rule.
                            if (property == "XStart")
                            {
                                ((UniformLoad)subject).XStart = ((UniformLoad)subject).XStart > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "XEnd")
                            {
                                ((UniformLoad)subject).XEnd = ((UniformLoad)subject).XEnd > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                        }
                        else if (subject.GetType() == typeof(Geotextile))
                        {
                            // Property All means the whole geotextile was reported, so it is moved
                            // back inside as a unit where possible instead of clamping each end.
                            if (property == "All")
                            {
                                double xdifferenceMax = 0;
                                double zdifferenceMax = 0;
                                double xdifferenceMin = 0;
                                double zdifferenceMin = 0;
                                double geotextileXLength = 0;
                                double geotextileZLength = 0;
                                double geotextileXMaxMinLength = 0;
                                double geotextileZMaxMinLength = 0;
                                bool isStartXBelowMin = false;
                                bool isStartXAboveMax = false;
                                bool isStartZBelowMin = false;
                                bool isStartZAboveMax = false;
                                bool isEndXBelowMin = false;
                                bool isEndXAboveMax = false;
                                bool isEndZBelowMin = false;
                                bool isEndZAboveMax = false;
                                var geotextile = (Geotextile)subject;

                                // Lengths and range sizes are taken before any change, so the
                                // later decisions use the original extent even after a stretch.
                                geotextileXLength = Math.Abs(geotextile.EndX - geotextile.StartX);
                                geotextileZLength = Math.Abs(geotextile.EndZ - geotextile.StartZ);
                                geotextileXMaxMinLength = Math.Abs(model.GeometryData.MaxGeometryX - model.GeometryData.MinGeometryX);
                                geotextileZMaxMinLength = Math.Abs(model.GeometryData.MaxGeometryZ - model.GeometryData.MinGeometryZ);
                                if (geotextile.EndX > model.GeometryData.MaxGeometryX)
                                {
                                    isEndXAboveMax = true;
                                    xdifferenceMax = geotextile.EndX - model.GeometryData.MaxGeometryX;
                                }
                                else if (geotextile.EndX < model.GeometryData.MinGeometryX)
                                {
                                    isEndXBelowMin = true;
                                    xdifferenceMax = model.GeometryData.MinGeometryX - geotextile.EndX;
                                }

                                if (geotextile.EndZ > model.GeometryData.MaxGeometryZ)
                                {
                                    isEndZAboveMax = true;
                                    zdifferenceMax = geotextile.EndZ - model.GeometryData.MaxGeometryZ;
                                }
                                else if (geotextile.EndZ < model.GeometryData.MinGeometryZ)
                                {
                                    isEndZBelowMin = true;
                                    zdifferenceMax = model.GeometryData.MinGeometryZ - geotextile.EndZ;
                                }

                                if (geotextile.StartX > model.GeometryData.MaxGeometryX)
                                {
                                    isStartXAboveMax = true;
                                    xdifferenceMin = geotextile.StartX - model.GeometryData.MaxGeometryX;
                                }
                                else if (geotextile.StartX < model.GeometryData.MinGeometryX)
                                {
                                    isStartXBelowMin = true;
                                    xdifferenceMin = model.GeometryData.MinGeometryX - geotextile.StartX;
                                }

                                if (geotextile.StartZ > model.GeometryData.MaxGeometryZ)
                                {
                                    isStartZAboveMax = true;
                                    zdifferenceMin = geotextile.StartZ - model.GeometryData.MaxGeometryZ;
                                }
                                else if (geotextile.StartZ < model.GeometryData.MinGeometryZ)
                                {
                                    isStartZBelowMin = true;
                                    zdifferenceMin = model.GeometryData.MinGeometryZ - geotextile.StartZ;
                                }

                                // Ends on opposite sides of the X range are stretched to the full
                                // range; the X flags stay set, but the shift steps below then
                                // compare the original length with the range and stretch again, so
                                // the result stays at the full range.
                                if ((isStartXBelowMin && isEndXAboveMax) || (isStartXAboveMax && isEndXBelowMin))
                                {
                                    SetMinMaxToGeotextile(true, geotextile);
                                }

                                // The whole geotextile shifts by the larger overshoot when the
                                // range is at least as long as it. Example with X limits 0 and
                                // 100: StartX 90, EndX 110 shift by 10 to 80 and 100; StartX -10,
                                // EndX 110 are longer than 100 and end at 0 and 100.
                                if (isStartXAboveMax || isEndXAboveMax)
                                {
                                    double maxValue = Math.Max(xdifferenceMin, xdifferenceMax);
                                    if (geotextileXMaxMinLength >= geotextileXLength)
                                    {
                                        geotextile.StartX -= maxValue;
                                        geotextile.EndX -= maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToGeotextile(true, geotextile);
                                    }
                                }

                                if (isStartXBelowMin || isEndXBelowMin)
                                {
                                    double maxValue = Math.Max(xdifferenceMin, xdifferenceMax);
                                    if (geotextileXMaxMinLength >= geotextileXLength)
                                    {
                                        geotextile.StartX += maxValue;
                                        geotextile.EndX += maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToGeotextile(true, geotextile);
                                    }
                                }

                                // In Z the flags are reset after the stretch, so no shift follows
                                // it.
                                if ((isStartZBelowMin && isEndZAboveMax) || (isStartZAboveMax && isEndZBelowMin))
                                {
                                    SetMinMaxToGeotextile(false, geotextile);
                                    isStartZAboveMax = false;
                                    isStartZBelowMin = false;
                                    isEndZAboveMax = false;
                                    isEndZBelowMin = false;
                                }

                                // Z overshoots are resolved the same way as in X: shift down by
                                // the larger overshoot, or stretch when the geotextile is taller
                                // than the range.
                                if (isStartZAboveMax || isEndZAboveMax)
                                {
                                    double maxValue = Math.Max(zdifferenceMin, zdifferenceMax);
                                    if (geotextileZMaxMinLength >= geotextileZLength)
                                    {
                                        geotextile.StartZ -= maxValue;
                                        geotextile.EndZ -= maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToGeotextile(false, geotextile);
                                    }
                                }

                                if (isStartZBelowMin || isEndZBelowMin)
                                {
                                    double maxValue = Math.Max(zdifferenceMin, zdifferenceMax);
                                    if (geotextileZMaxMinLength >= geotextileZLength)
                                    {
                                        geotextile.StartZ += maxValue;
                                        geotextile.EndZ += maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToGeotextile(false, geotextile);
                                    }
                                }
                            }
                            else if (property == "StartX")
                            {
                                ((Geotextile)subject).StartX = ((Geotextile)subject).StartX > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "StartZ")
                            {
                                ((Geotextile)subject).StartZ = ((Geotextile)subject).StartZ > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "EndX")
                            {
                                ((Geotextile)subject).EndX = ((Geotextile)subject).EndX > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "EndZ")
                            {
                                ((Geotextile)subject).EndZ = ((Geotextile)subject).EndZ > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                        }
                        else if (subject.GetType() == typeof(ForbiddenLines))
                        {
                            // The whole forbidden line is moved with the same rules as a whole
                            // geotextile.
                            if (property == "All")
                            {
                                double xdifferenceMax = 0;
                                double zdifferenceMax = 0;
                                double xdifferenceMin = 0;
                                double zdifferenceMin = 0;
                                double forbiddenLineXLength = 0;
                                double forbiddenLineZLength = 0;
                                double forbiddenLineXMaxMinLength = 0;
                                double forbiddenLineZMaxMinLength = 0;
                                bool isStartXBelowMin = false;
                                bool isStartXAboveMax = false;
                                bool isStartZBelowMin = false;
                                bool isStartZAboveMax = false;
                                bool isEndXBelowMin = false;
                                bool isEndXAboveMax = false;
                                bool isEndZBelowMin = false;
                                bool isEndZAboveMax = false;
                                var forbiddenLine = (ForbiddenLines)subject;

                                // Lengths and range sizes are taken before any change, as for
                                // geotextiles.
                                forbiddenLineXLength = Math.Abs(forbiddenLine.EndX - forbiddenLine.StartX);
                                forbiddenLineZLength = Math.Abs(forbiddenLine.EndZ - forbiddenLine.StartZ);
                                forbiddenLineXMaxMinLength = Math.Abs(model.GeometryData.MaxGeometryX - model.GeometryData.MinGeometryX);
                                forbiddenLineZMaxMinLength = Math.Abs(model.GeometryData.MaxGeometryZ - model.GeometryData.MinGeometryZ);
                                if (forbiddenLine.EndX > model.GeometryData.MaxGeometryX)
                                {
                                    isEndXAboveMax = true;
                                    xdifferenceMax = forbiddenLine.EndX - model.GeometryData.MaxGeometryX;
                                }
                                else if (forbiddenLine.EndX < model.GeometryData.MinGeometryX)
                                {
                                    isEndXBelowMin = true;
                                    xdifferenceMax = model.GeometryData.MinGeometryX - forbiddenLine.EndX;
                                }

                                if (forbiddenLine.EndZ > model.GeometryData.MaxGeometryZ)
                                {
                                    isEndZAboveMax = true;
                                    zdifferenceMax = forbiddenLine.EndZ - model.GeometryData.MaxGeometryZ;
                                }
                                else if (forbiddenLine.EndZ < model.GeometryData.MinGeometryZ)
                                {
                                    isEndZBelowMin = true;
                                    zdifferenceMax = model.GeometryData.MinGeometryZ - forbiddenLine.EndZ;
                                }

                                if (forbiddenLine.StartX > model.GeometryData.MaxGeometryX)
                                {
                                    isStartXAboveMax = true;
                                    xdifferenceMin = forbiddenLine.StartX - model.GeometryData.MaxGeometryX;
                                }
                                else if (forbiddenLine.StartX < model.GeometryData.MinGeometryX)
                                {
                                    isStartXBelowMin = true;
                                    xdifferenceMin = model.GeometryData.MinGeometryX - forbiddenLine.StartX;
                                }

                                if (forbiddenLine.StartZ > model.GeometryData.MaxGeometryZ)
                                {
                                    isStartZAboveMax = true;
                                    zdifferenceMin = forbiddenLine.StartZ - model.GeometryData.MaxGeometryZ;
                                }
                                else if (forbiddenLine.StartZ < model.GeometryData.MinGeometryZ)
                                {
                                    isStartZBelowMin = true;
                                    zdifferenceMin = model.GeometryData.MinGeometryZ - forbiddenLine.StartZ;
                                }

                                // Opposite sides in X are stretched to the full range, and the
                                // shift steps below then see the original length against the
                                // range.
                                if ((isStartXBelowMin && isEndXAboveMax) || (isStartXAboveMax && isEndXBelowMin))
                                {
                                    SetMinMaxToForbiddenLine(true, forbiddenLine);
                                }

                                if (isStartXAboveMax || isEndXAboveMax)
                                {
                                    double maxValue = Math.Max(xdifferenceMin, xdifferenceMax);
                                    if (forbiddenLineXMaxMinLength >= forbiddenLineXLength)
                                    {
                                        forbiddenLine.StartX -= maxValue;
                                        forbiddenLine.EndX -= maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToForbiddenLine(true, forbiddenLine);
                                    }
                                }

                                if (isStartXBelowMin || isEndXBelowMin)
                                {
                                    double maxValue = Math.Max(xdifferenceMin, xdifferenceMax);
                                    if (forbiddenLineXMaxMinLength >= forbiddenLineXLength)
                                    {
                                        forbiddenLine.StartX += maxValue;
                                        forbiddenLine.EndX += maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToForbiddenLine(true, forbiddenLine);
                                    }
                                }

                                // Flags are reset after a Z stretch so that no shift follows it.
                                if ((isStartZBelowMin && isEndZAboveMax) || (isStartZAboveMax && isEndZBelowMin))
                                {
                                    SetMinMaxToForbiddenLine(false, forbiddenLine);
                                    isStartZAboveMax = false;
                                    isStartZBelowMin = false;
                                    isEndZAboveMax = false;
                                    isEndZBelowMin = false;
                                }

                                if (isStartZAboveMax || isEndZAboveMax)
                                {
                                    double maxValue = Math.Max(zdifferenceMin, zdifferenceMax);
                                    if (forbiddenLineZMaxMinLength >= forbiddenLineZLength)
                                    {
                                        forbiddenLine.StartZ -= maxValue;
                                        forbiddenLine.EndZ -= maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToForbiddenLine(false, forbiddenLine);
                                    }
                                }

                                if (isStartZBelowMin || isEndZBelowMin)
                                {
                                    double maxValue = Math.Max(zdifferenceMin, zdifferenceMax);
                                    if (forbiddenLineZMaxMinLength >= forbiddenLineZLength)
                                    {
                                        forbiddenLine.StartZ += maxValue;
                                        forbiddenLine.EndZ += maxValue;
                                    }
                                    else
                                    {
                                        SetMinMaxToForbiddenLine(false, forbiddenLine);
                                    }
                                }
                            }
                            else if (property == "StartX")
                            {
                                ((ForbiddenLines)subject).StartX = ((ForbiddenLines)subject).StartX > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "StartZ")
                            {
                                ((ForbiddenLines)subject).StartZ = ((ForbiddenLines)subject).StartZ > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "EndX")
                            {
                                ((ForbiddenLines)subject).EndX = ((ForbiddenLines)subject).EndX > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "EndZ")
                            {
                                ((ForbiddenLines)subject).EndZ = ((ForbiddenLines)subject).EndZ > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                        }
                        else if (subject.GetType() == typeof(SlipCircle))
                        {
                            // Slip circle properties are set on its tangent line or fixed point,
                            // each clamped to the limit on the side it crossed.
                            if (property == "TangentLineZTop")
                            {
                                ((SlipCircle)subject).SlipCircleTangentLine.TangentLineZTop = ((SlipCircle)subject).SlipCircleTangentLine.TangentLineZTop > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "TangentLineZBottom")
                            {
                                ((SlipCircle)subject).SlipCircleTangentLine.TangentLineZBottom = ((SlipCircle)subject).SlipCircleTangentLine.TangentLineZBottom > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "XFixed")
                            {
                                ((SlipCircle)subject).SlipCircleFixedPoint.XFixed = ((SlipCircle)subject).SlipCircleFixedPoint.XFixed > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "ZFixed")
                            {
                                ((SlipCircle)subject).SlipCircleFixedPoint.ZFixed = ((SlipCircle)subject).SlipCircleFixedPoint.ZFixed > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                        }
                        else if (subject.GetType() == typeof(HorizontalBalance))
                        {
                            // Horizontal balance X values clamp to the X limits and Z values to
                            // the Z limits.
                            if (property == "XLeft")
                            {
                                ((HorizontalBalance)subject).XLeft = ((HorizontalBalance)subject).XLeft > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "XRight")
                            {
                                ((HorizontalBalance)subject).XRight = ((HorizontalBalance)subject).XRight > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "ZBottom")
                            {
                                ((HorizontalBalance)subject).ZBottom = ((HorizontalBalance)subject).ZBottom > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "ZTop")
                            {
                                ((HorizontalBalance)subject).ZTop = ((HorizontalBalance)subject).ZTop > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                        }
                        else if (subject.GetType() == typeof(SlipPlaneUpliftVan))
                        {
                            // Grid names change the left grid; tangent names change the uplift-van
                            // tangent line.
                            if (property == "GridXLeft")
                            {
                                ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridXLeft = ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridXLeft > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "GridXRight")
                            {
                                ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridXRight = ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridXRight > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "GridZBottom")
                            {
                                ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridZBottom = ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridZBottom > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "GridZTop")
                            {
                                ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridZTop = ((SlipPlaneUpliftVan)subject).SlipPlaneLeftGrid.GridZTop > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "TangentLineZTop")
                            {
                                ((SlipPlaneUpliftVan)subject).SlipPlaneTangentLine.TangentLineZTop = ((SlipPlaneUpliftVan)subject).SlipPlaneTangentLine.TangentLineZTop > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "TangentLineZBottom")
                            {
                                ((SlipPlaneUpliftVan)subject).SlipPlaneTangentLine.TangentLineZBottom = ((SlipPlaneUpliftVan)subject).SlipPlaneTangentLine.TangentLineZBottom > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                        }
                        else if (subject.GetType() == typeof(SlipCircleGrid))
                        {
                            // A SlipCircleGrid subject is clamped directly on its own grid
                            // properties.
                            if (property == "GridXLeft")
                            {
                                ((SlipCircleGrid)subject).GridXLeft = ((SlipCircleGrid)subject).GridXLeft > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "GridXRight")
                            {
                                ((SlipCircleGrid)subject).GridXRight = ((SlipCircleGrid)subject).GridXRight > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "GridZBottom")
                            {
                                ((SlipCircleGrid)subject).GridZBottom = ((SlipCircleGrid)subject).GridZBottom > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "GridZTop")
                            {
                                ((SlipCircleGrid)subject).GridZTop = ((SlipCircleGrid)subject).GridZTop > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                        }
                        else if (subject.GetType() == typeof(TreeOnSlope))
                        {
                            // The tree's X and Z clamp to their own limits.
                            if (property == "X")
                            {
                                ((TreeOnSlope)subject).X = ((TreeOnSlope)subject).X > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                            }
                            else if (property == "Z")
                            {
                                ((TreeOnSlope)subject).Z = ((TreeOnSlope)subject).Z > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                        }
                        else if (subject.GetType() == typeof(GeometryPoint))
                        {
                            // A point can be a slip plane point, a reference level point or the
                            // end of a forbidden line or geotextile; each check below acts only
                            // when the point belongs to that object.
                            var geomPoint = (GeometryPoint)subject;
                            int polyLineIndex = -1;
                            polyLineIndex = model.SlipPlanes.Count - 1;
                            // With at least one slip plane, points on the first plane, or on the
                            // second when there are two or more, are snapped on the reported axis.
                            if (polyLineIndex != -1)
                            {
                                if (model.SlipPlanes[0].Points.Contains(geomPoint) || (polyLineIndex > 0 && model.SlipPlanes[1].Points.Contains(geomPoint)))
                                {
                                    if (property == "X")
                                    {
                                        SetValueOfPoint(true, geomPoint);
                                    }
                                    else if (property == "Z")
                                    {
                                        SetValueOfPoint(false, geomPoint);
                                    }
                                }
                            }

                            if (model.ReferenceLevelLine != null && model.ReferenceLevelLine.Points.Contains(geomPoint))
                            {
                                if (property == "X")
                                {
                                    SetValueOfPoint(true, geomPoint);
                                }
                                else if (property == "Z")
                                {
                                    SetValueOfPoint(false, geomPoint);
                                }
                            }

                            if (model.ForbiddenLinesList.Count > 0)
                            {
                                foreach (ForbiddenLines forbiddenLine in model.ForbiddenLinesList)
                                {
                                    // Property All comes from a single-end report, so both
                                    // coordinates of that end are snapped; only the first
                                    // forbidden line using this point instance is handled.
                                    if ((forbiddenLine.StartPoint == geomPoint) || (forbiddenLine.EndPoint == geomPoint))
                                    {
                                        if (property == "All")
                                        {
                                            SetValueOfPoint(true, geomPoint);
                                            SetValueOfPoint(false, geomPoint);
                                        }

                                        // The points are assigned back to their own properties
                                        // after the in-place change, so the forbidden line's
                                        // setters run again with the new coordinates.
                                        forbiddenLine.StartPoint = forbiddenLine.StartPoint;
                                        forbiddenLine.EndPoint = forbiddenLine.EndPoint;
                                        break;
                                    }
                                }
                            }

                            if (model.Geotextiles.Count > 0)
                            {
                                foreach (Geotextile geotextile in model.Geotextiles)
                                {
                                    if ((geotextile.StartPoint == geomPoint) || (geotextile.EndPoint == geomPoint))
                                    {
                                        if (property == "All")
                                        {
                                            SetValueOfPoint(true, geomPoint);
                                            SetValueOfPoint(false, geomPoint);
                                        }

                                        // The same reassignment for the first geotextile owning
                                        // the point.
                                        geotextile.StartPoint = geotextile.StartPoint;
                                        geotextile.EndPoint = geotextile.EndPoint;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (subject.GetType() == typeof(ZoneAreas))
                        {
                            // DikeTableHeight clamps to the upper Z limit plus 20, matching the
                            // range GetInvalidProperties allows for it.
                            if (property == "DikeTableHeight")
                            {
                                model.ZoneAreas.DikeTableHeight = model.ZoneAreas.DikeTableHeight > model.GeometryData.MaxGeometryZ + 20 ? model.GeometryData.MaxGeometryZ + 20 : model.GeometryData.MinGeometryZ;
                            }
                            else if (property == "DesignLevelInfluenceY")
                            {
                                model.ZoneAreas.DesignLevelInfluenceY = model.ZoneAreas.DesignLevelInfluenceY > model.GeometryData.MaxGeometryZ ? model.GeometryData.MaxGeometryZ : model.GeometryData.MinGeometryZ;
                            }
                            else
                            {
                                // Any other zone property is read and written by reflection and
                                // clamped to the X limits.
                                double value = Convert.ToDouble(subject.GetType().GetProperty(property).GetValue(subject, null));
                                double newValue = value > model.GeometryData.MaxGeometryX ? model.GeometryData.MaxGeometryX : model.GeometryData.MinGeometryX;
                                subject.GetType().GetProperty(property).SetValue(subject, newValue, null);
                            }
                        }

                        break;
                    // The point takes the X or Z of its predecessor on the same slip plane:
                    // previous X 3.0 and point X 2.5 make the point X 3.0. Only points on the
                    // first two slip planes are changed.
                    case NOT_INCREASING:
                    case NOTINCREASING:
                        var geometryPoint = (GeometryPoint)subject;
                        int geometryPointIndex = -1;
                        geometryPointIndex = model.SlipPlanes.Count - 1;
                        if (geometryPointIndex == -1)
                        {
                            return;
                        }

                        if (model.SlipPlanes[0].Points.Contains(geometryPoint) || (geometryPointIndex > 0 && model.SlipPlanes[1].Points.Contains(geometryPoint)))
                        {
                            int slipPlaneIndex = -1;
                            // The second plane is searched first; otherwise the point's index on
                            // the first plane is used.
                            if (geometryPointIndex > 0 && model.SlipPlanes[1].Points.Contains(geometryPoint))
                            {
                                slipPlaneIndex = model.SlipPlanes[1].Points.IndexOf(geometryPoint);
                                if (property == "X")
                                {
                                    geometryPoint.X = model.SlipPlanes[1].Points[slipPlaneIndex - 1].X;
                                }
                                else if (property == "Z")
                                {
                                    geometryPoint.Z = model.SlipPlanes[1].Points[slipPlaneIndex - 1].Z;
                                }
                            }
                            else
                            {
                                slipPlaneIndex = model.SlipPlanes[0].Points.IndexOf(geometryPoint);
                                if (property == "X")
                                {
                                    geometryPoint.X = model.SlipPlanes[0].Points[slipPlaneIndex - 1].X;
                                }
                                else if (property == "Z")
                                {
                                    geometryPoint.Z = model.SlipPlanes[0].Points[slipPlaneIndex - 1].Z;
                                }
                            }
                        }

                        break;
                    case NO_SOIL:
                        // The default material is assigned only to a SoilLayer2D, and listeners
                        // are told that soil layers changed.
                        if (subject.GetType() == typeof(SoilLayer2D) && model.SoilModel.DefaultStabilitySoilMaterial != null)
                        {
                            ((SoilLayer2D)subject).Soil = model.SoilModel.DefaultStabilitySoilMaterial;
                            DataEventPublisher.Changed(typeof(SoilLayer2D));
                        }

                        break;
                    case SAME_START_AND_END_POINT:
                        // A geotextile or forbidden line whose ends coincide is removed from the
                        // model; a duplicated point is deleted through the model's delete
                        // handling.
                        if (subject is Geotextile || subject is ForbiddenLines)
                        {
                            model.Remove((IGeometryObject)subject, true);
                        }
                        else if (subject is GeometryPoint)
                        {
                            List<IGeometryObject> geometryObject = new List<IGeometryObject>();
                            geometryObject.Add((IGeometryObject)subject);
                            model.HandleDelete(geometryObject);
                        }

                        break;
                    case NOT_ON_SURFACE:
                        // The point or nail head is moved vertically onto the surface at its
                        // current X, and listeners are told of the change; for a nail the view is
                        // also refreshed.
                        if (subject is GeometryPoint)
                        {
                            GeometryPoint point = (GeometryPoint)subject;
                            point.Z = model.GeometryData.GetSurfaceHeight(point.X);
                            DataEventPublisher.Changed(point);
                        }
                        else if (subject is Nail)
                        {
                            GeometryPoint nailpoint = ((Nail)subject).NailHeadPoint;
                            nailpoint.Z = model.GeometryData.GetSurfaceHeight(nailpoint.X);
                            DataEventPublisher.Changed(subject);
                            DataEventPublisher.DoRefreshView(null, new object[] { });
                        }

                        break;
                    // A nail length flagged as zero is set to 1.
                    case CANNOT_BE_ZERO:
                        var nail = subject as Nail;
                        if (nail != null)
                        {
                            if (property == "Length")
                            {
                                nail.Length = 1;
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Provides the repair description.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <param name="property">The property.</param>
        /// <param name="id">The id.</param>
        /// <returns>Description</returns>
        public string GetRepairDescription(object subject, string property, string id)
        {
            // Maps each repair ID to the action Repair takes; IDs without a specific text, such as
            // CANNOT_BE_ZERO and NOT_ON_SURFACE, get "Repair".
            if (id.Equals("Outside geometry limits") || id.Equals(LESS_THAN_MIN) || id.Equals(GREATER_THAN_MAX))
            {
                return "Move within geometry bounds";
            }

            if (id.Equals(NOT_INCREASING) || id.Equals(NOTINCREASING))
            {
                return "Make X coordinates increasing";
            }

            if (id.Equals(NO_SOIL))
            {
                return "Assign default soil";
            }

            if (id.Equals(SAME_START_AND_END_POINT))
            {
                // A SAME_START_AND_END_POINT subject of any other type falls through to the
                // generic description.
                if (subject is Geotextile)
                {
                    return "Delete geotextile";
                }

                if (subject is ForbiddenLines)
                {
                    return "Delete forbidden line";
                }

                if (subject is GeometryPoint)
                {
                    return "Delete point";
                }
            }

            return "Repair";
        }

        #endregion
    }
}
