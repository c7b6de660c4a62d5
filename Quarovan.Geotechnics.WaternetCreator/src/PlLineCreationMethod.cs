namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// The method by which the PL-lines of a location are created.
    /// </summary>
    public enum PlLineCreationMethod
    {
        /// <summary>
        /// Expert knowledge: the phreatic line follows the river slope 0.1 m below the surface.
        /// </summary>
        ExpertKnowledgeRrd,

        /// <summary>
        /// Expert knowledge: the phreatic line runs linearly through the dike.
        /// </summary>
        ExpertKnowledgeLinearInDike,

        /// <summary>
        /// The Ringtoets WTI 2017 schematization.
        /// </summary>
        RingtoetsWti2017
    }
}
