using System.Collections.Generic;
using System.Windows.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Validation;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Validates the registered project again shortly after its data changed, on the user interface
    /// thread while no calculation runs, and publishes the results as a modified list.
    /// </summary>
    public class RealTimeBackgroundValidator
    {
        private static RealTimeBackgroundValidator instance;
        private static readonly List<IValidationResult> validationResults = new List<IValidationResult>();
        private readonly Timer timer = new Timer { Interval = 500 };
        private volatile bool dirty;
        private bool validating;
        private object target;

        private RealTimeBackgroundValidator()
        {
            // What listeners change in answer to the published results does not count as a change.
            DataEventPublisher.OnAfterChange += (s, e) => dirty |= !validating;
            DataEventPublisher.OnDataListModified += (s, e) => dirty |= !validating;
            timer.Tick += (s, e) =>
            {
                if (dirty && !CalculationManager.Instance.IsRunning)
                {
                    Validate();
                }
            };
        }

        /// <summary>
        /// The validator; made on first use.
        /// </summary>
        public static RealTimeBackgroundValidator Instance
        {
            get { return instance ?? (instance = new RealTimeBackgroundValidator()); }
        }

        /// <summary>
        /// The results of the last validation; the sender of the list-modified event.
        /// </summary>
        public static List<IValidationResult> ValidationResults
        {
            get { return validationResults; }
        }

        /// <summary>
        /// Validates the target from now on, the first time at once. The timer is started anew on the
        /// calling thread, the user interface thread whose messages make it tick.
        /// </summary>
        public void Register(object target)
        {
            this.target = target;
            timer.Stop();
            timer.Start();
            Validate();
        }

        private void Validate()
        {
            validating = true;
            try
            {
                dirty = false;
                validationResults.Clear();
                if (target != null)
                {
                    validationResults.AddRange(Validator.Validate(target));
                }
                DataEventPublisher.DataListModified(validationResults);
            }
            finally
            {
                validating = false;
            }
        }
    }
}
