namespace Quarovan.WTIStability
{
    /// <summary>
    /// The calculation the model is made for: an engine (Classic, Bishop, Wti2014, ...) or the
    /// guideline whose rules apply (D-Serie, RTO 2015, WBI 2017).
    /// </summary>
    public enum CalculationModel
    {
        Classic,
        Bishop,
        Wti2014,
        Gpla,
        DirectCalculation,
        BishopAndJanbu,
        UpliftVanRigid,
        D_Serie,
        RTO_2015,
        Wbi_2017
    }
}
