/// <summary>
/// Holds string keys that name report sections such as headings, tables and the geometry image.
/// Each value is the constant's name without its leading "C", so renaming one should keep the two
/// in step.
/// </summary>
public static class MStabReportConstants
{
    // Program Details 
    public const string CProgramDetailsHeading = "ProgramDetailsHeading";
    public const string CProgramDetailsTable = "ProgramDetailsTable";

    // View of Geometry
    public const string CGeometryImageHeading = "GeometryImageHeading";
    public const string CCurrentViewOfGeometry = "CurrentViewOfGeometry";

    // Input
    public const string CInputheading = "Inputheading";
    public const string CGeometryHeading = "GeometryHeading";

    // Results
    public const string CResultsHeading = "ResultsHeading";

    // Ressults
    public const string CResultsSafetyFactorHeading = "ResultsSafetyFactorHeading";
    /// <summary>
    /// Pairs with the safety factor heading key above.
    /// </summary>
    public const string CResultsSafetyFactorTable = "ResultsSafetyFactorTable";
}
