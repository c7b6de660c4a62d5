namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Numeric values are psPop 0, psPreConStress 1 and psOcr 2, so adding a member in the middle
    /// shifts the later ones.
    /// </summary>
    public enum TPreStressType
    {
        /// <summary>
        /// Pseudo-overconsolidation ratio (POP)
        /// </summary>
        psPop = 0, 

        /// <summary>
        /// Pre-consolidation stress
        /// </summary>
        psPreConStress,

        /// <summary>
        /// Overconsolidation ratio (OCR)
        /// </summary>
        psOcr        
    };
}
