namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The phreatic line of a waternet: the free water table, which is also the head of the
    /// zones above the aquifers.
    /// </summary>
    public class PhreaticLine : HeadLine
    {
    }
}
