namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The kinds of water lines the geometry editor inserts with clicks.
    /// </summary>
    public enum GeotechnicsType
    {
        Phreatic,
        HeadLine,
        Waternet
    }
}
