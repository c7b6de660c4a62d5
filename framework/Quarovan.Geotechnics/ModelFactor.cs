namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The model factors of a soil model; the sectional length is the length over which the end
    /// sections of a slip body add their friction.
    /// </summary>
    public class ModelFactor
    {
        public double SectionalLength { get; set; }
    }
}
