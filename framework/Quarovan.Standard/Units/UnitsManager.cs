namespace Quarovan.Standard.Units
{
    /// <summary>
    /// Converts internal values to the units the user sees. Values are held in kN, m and degrees,
    /// and the user units are these same units, so only the unit text differs per quantity.
    /// </summary>
    public class UnitsManager
    {
        private static readonly UnitsManager units = new UnitsManager();

        private UnitsManager()
        {
        }

        /// <summary>
        /// The units of the program, e.g. to save with a project.
        /// </summary>
        public static UnitsManager Units
        {
            get { return units; }
        }

        /// <summary>
        /// The symbol of the user unit of the given quantity, e.g. "kN/m²" for stress.
        /// </summary>
        public static string GetUserUnitString(UnitType unitType)
        {
            switch (unitType)
            {
                case UnitType.Dimensionless:
                case UnitType.Fraction:
                case UnitType.RelativeUnitless:
                    return "-";
                case UnitType.Length:
                case UnitType.LengthMeter:
                case UnitType.LengthMillimeter:
                case UnitType.Distance:
                case UnitType.Height:
                case UnitType.Width:
                case UnitType.Depth:
                case UnitType.m:
                    return "m";
                case UnitType.mOrdnance:
                    return "m + NAP";
                case UnitType.Angle:
                case UnitType.Degree:
                case UnitType.DegreesReal:
                case UnitType.SlopeAngle:
                case UnitType.StrengthAngle:
                    return "°";
                case UnitType.Force:
                    return "kN";
                case UnitType.ForceWidth:
                    return "kN/m";
                case UnitType.Moment:
                    return "kNm";
                case UnitType.MomentPerWidth:
                    return "kNm/m";
                case UnitType.Stress:
                    return "kN/m²";
                case UnitType.FlexuralRigidity:
                    return "kNm²";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The internal value expressed in the user unit of the given quantity.
        /// </summary>
        public static double GetUserValue(UnitType unitType, double value)
        {
            // The user units equal the internal units (see the class summary).
            return value;
        }
    }
}
