using System.Collections.Generic;

namespace Quarovan.Standard.Validation
{
    /// <summary>
    /// One validation message about a subject, with the invalid properties and, per property, the id
    /// of the problem (the two lists run in parallel).
    /// </summary>
    public interface IValidationResult
    {
        ValidationResultType MessageType { get; }

        string Text { get; }

        object Subject { get; }

        List<string> InvalidProperties { get; }

        List<string> ID { get; }

        IRepairer Repairer { get; }

        /// <summary>
        /// Forgets the recorded invalid properties and their ids.
        /// </summary>
        void ClearValidationResult();
    }
}
