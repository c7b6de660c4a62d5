namespace Quarovan.WTIStability
{
    /// <summary>
    /// The calculation the model is made for; the program runs Classic (D-Serie), Bishop (RTO 2015)
    /// and Wti2014 (WBI 2017).
    /// </summary>
    public enum CalculationModel
    {
        Classic,
        Bishop,
        Wti2014,
        Gpla,
        DirectCalculation,
        BishopAndJanbu,
        UpliftVanRigid
    }
}
