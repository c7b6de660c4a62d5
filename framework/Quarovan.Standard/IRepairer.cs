namespace Quarovan.Standard
{
    /// <summary>
    /// Repairs the problem that a validation message reports.
    /// </summary>
    public interface IRepairer
    {
        /// <summary>
        /// Repairs the problem with the given id on the given property of the subject.
        /// </summary>
        void Repair(object subject, string property, string id);

        /// <summary>
        /// Tells the user what <see cref="Repair"/> will do.
        /// </summary>
        string GetRepairDescription(object subject, string property, string id);
    }
}
