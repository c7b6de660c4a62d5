using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Mathematics;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Base of the slip-plane searches: each search proposes curves, every curve is sliced,
    /// checked by the validators and calculated, and the valid curve with the lowest safety factor
    /// is kept.
    /// </summary>
    public abstract class SlidingCurvesProcessor
    {
        private readonly List<ISlidingCurveValidator> slidingCurveValidators = new List<ISlidingCurveValidator>();
        private SlidingCurve minimumCurve;
        private double minimumSafetyFactor;

        public List<ISlidingCurveValidator> SlidingCurveValidators
        {
            get { return slidingCurveValidators; }
        }

        public SlidingCurveCalculation Calculation { get; set; }

        protected StabilityModel StabilityModel { get; private set; }

        /// <summary>
        /// The valid curve with the lowest safety factor found so far by this search.
        /// </summary>
        protected SlidingCurve MinimumCurve
        {
            get { return minimumCurve; }
        }

        /// <summary>
        /// Binds the model and clears its result curve: no curve found yet.
        /// </summary>
        public void Initialize(StabilityModel stabilityModel)
        {
            StabilityModel = stabilityModel;
            stabilityModel.ResultSlidingCurve.Points.Clear();
            stabilityModel.ResultSlidingCurve.SafetyFactor = double.MaxValue;
        }

        /// <summary>
        /// Runs the search and returns the valid curve with the lowest safety factor, or null when
        /// no curve was valid.
        /// </summary>
        public SlidingCurve Calculate()
        {
            minimumCurve = null;
            minimumSafetyFactor = double.MaxValue;
            StabilityModel.ResultSlidingCurve.Running = true;
            try
            {
                Search();
            }
            finally
            {
                StabilityModel.ResultSlidingCurve.Running = false;
            }
            return minimumCurve;
        }

        /// <summary>
        /// Slices, validates and calculates one curve. Validators that need filled slices run after
        /// the calculation; a curve without slices, rejected by a validator or whose calculation
        /// was aborted gives double.MaxValue.
        /// </summary>
        public double GetSafetyFactor(SlidingCurve slidingCurve)
        {
            slidingCurve.Slices.Clear();
            Calculation.CreateSlices(slidingCurve);
            if (slidingCurve.Slices.Count == 0 || !IsValid(slidingCurve, false))
            {
                return double.MaxValue;
            }
            Calculation.FillSlices(slidingCurve);
            double safetyFactor = Calculation.GetSafetyFactor(slidingCurve);
            slidingCurve.SafetyFactor = safetyFactor;
            if (double.IsNaN(safetyFactor) || safetyFactor <= 0 || safetyFactor == SlidingCurveCalculation.AbortedSafetyFactor ||
                !IsValid(slidingCurve, true))
            {
                return double.MaxValue;
            }
            return safetyFactor;
        }

        /// <summary>
        /// Proposes the curves of this search, each through Evaluate.
        /// </summary>
        protected abstract void Search();

        /// <summary>
        /// The safety factor of a candidate, double.MaxValue when it is invalid or its calculation
        /// fails; a lower valid value than found so far makes it the minimum and the model's result.
        /// </summary>
        protected double Evaluate(SlidingCurve slidingCurve)
        {
            double safetyFactor;
            try
            {
                safetyFactor = GetSafetyFactor(slidingCurve);
            }
            catch (Exception)
            {
                return double.MaxValue;
            }
            if (safetyFactor < minimumSafetyFactor)
            {
                minimumSafetyFactor = safetyFactor;
                minimumCurve = slidingCurve;
                SetResultCurve(slidingCurve);
            }
            return safetyFactor;
        }

        /// <summary>
        /// A circle with the given centre down to the tangent level, or through the fixed point when
        /// one is given; null when the radius is not positive.
        /// </summary>
        protected SlidingCircle CreateSlidingCircle(double x, double z, double tangentZ, GeometryPoint fixedPoint)
        {
            double radius = fixedPoint != null
                                ? Math.Sqrt((fixedPoint.X - x) * (fixedPoint.X - x) + (fixedPoint.Z - z) * (fixedPoint.Z - z))
                                : z - tangentZ;
            if (radius <= Constants.CGeoAccu)
            {
                return null;
            }
            var circle = new SlidingCircle
            {
                Center = new Point2D(x, z),
                Radius = radius
            };
            circle.MaximumSliceWidth = StabilityModel.MaximumSliceWidth;
            return circle;
        }

        /// <summary>
        /// A dual circle of a left and a right centre on one tangent level; the model's active side
        /// tells which circle is active. Null when a centre is not above the tangent level and the
        /// surface, or the left centre is not left of the right one.
        /// </summary>
        protected SlidingDualCircle CreateSlidingDualCircle(double xLeft, double zLeft, double xRight, double zRight, double tangentZ)
        {
            GeometryPointString surface = StabilityModel.SurfaceLine2.Geometry;
            if (zLeft - tangentZ <= Constants.CGeoAccu || zRight - tangentZ <= Constants.CGeoAccu || xLeft >= xRight ||
                zLeft <= surface.GetZAtX(xLeft) || zRight <= surface.GetZAtX(xRight))
            {
                return null;
            }
            bool leftIsActive = StabilityModel.SlipPlaneUpliftVan.ActiveSide == ActiveSideType.Left;
            var left = new Point2D(xLeft, zLeft);
            var right = new Point2D(xRight, zRight);
            var dualCircle = new SlidingDualCircle
            {
                ActiveCircle = leftIsActive ? left : right,
                PassiveCircle = leftIsActive ? right : left,
                TangentLine = tangentZ,
                LeftCircleIsActive = leftIsActive
            };
            dualCircle.ActiveRadius = dualCircle.ActiveCircle.Y - tangentZ;
            dualCircle.PassiveRadius = dualCircle.PassiveCircle.Y - tangentZ;
            dualCircle.MaximumSliceWidth = StabilityModel.MaximumSliceWidth;
            return dualCircle;
        }

        /// <summary>
        /// The tangent levels of a tangent line definition, refreshed from its current settings.
        /// </summary>
        protected static List<double> GetTangentLevels(SlipCircleTangentLine tangentLine)
        {
            tangentLine.UpdateBoundaries();
            return tangentLine.BoundaryHeights.Select(t => t.Height).ToList();
        }

        private bool IsValid(SlidingCurve slidingCurve, bool slicesFilled)
        {
            return slidingCurveValidators.Where(v => v.SlicesMustBeFilled() == slicesFilled).All(v => v.IsValid(slidingCurve));
        }

        private void SetResultCurve(SlidingCurve slidingCurve)
        {
            SlidingSimpleCurve result = StabilityModel.ResultSlidingCurve;
            result.Points.Clear();
            foreach (Slice slice in slidingCurve.Slices)
            {
                result.Points.Add(new GeometryPoint(slice.BottomLeft.X, 0, slice.BottomLeft.Y));
            }
            Slice last = slidingCurve.Slices[slidingCurve.Slices.Count - 1];
            result.Points.Add(new GeometryPoint(last.BottomRight.X, 0, last.BottomRight.Y));
            result.SafetyFactor = slidingCurve.SafetyFactor;
        }
    }
}
