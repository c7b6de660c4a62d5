using System.Collections.Generic;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard.Validation
{
    /// <summary>
    /// A validation message; when it has a <see cref="Repairer"/>, each recorded property and id
    /// pair can be repaired by it.
    /// </summary>
    public class ValidationResult : IValidationResult
    {
        private readonly List<string> invalidProperties = new List<string>();
        private readonly List<string> ids = new List<string>();

        public ValidationResult()
        {
        }

        public ValidationResult(ValidationResultType messageType, string text)
        {
            MessageType = messageType;
            Text = text;
        }

        public ValidationResult(ValidationResultType messageType, string text, object subject)
            : this(messageType, text)
        {
            Subject = subject;
        }

        /// <param name="messageType">Error or warning.</param>
        /// <param name="text">The message.</param>
        /// <param name="scope">The part of the model the message is about, e.g. "Slip planes".</param>
        /// <param name="subject">The object the message is about.</param>
        public ValidationResult(ValidationResultType messageType, string text, string scope, object subject)
            : this(messageType, text, subject)
        {
            Scope = scope;
        }

        /// <summary>
        /// A repairable message: the repairer gets the subject, property and id to repair.
        /// </summary>
        public ValidationResult(ValidationResultType messageType, string text, object subject, string property, string id, IRepairer repairer)
            : this(messageType, text, subject)
        {
            AddPropertyAndID(property, id);
            Repairer = repairer;
        }

        public ValidationResultType MessageType { get; set; }

        public string Text { get; set; }

        public object Subject { get; set; }

        public string Scope { get; private set; }

        public IRepairer Repairer { get; set; }

        public List<string> InvalidProperties
        {
            get { return invalidProperties; }
        }

        public List<string> ID
        {
            get { return ids; }
        }

        /// <summary>
        /// Records an invalid property with the id of its problem; a pair that is already there is
        /// not added twice.
        /// </summary>
        public void AddPropertyAndID(string property, string id)
        {
            for (int i = 0; i < invalidProperties.Count; i++)
            {
                if (invalidProperties[i] == property && ids[i] == id)
                {
                    return;
                }
            }

            invalidProperties.Add(property);
            ids.Add(id);
        }

        /// <summary>
        /// The name under which the subject is shown for selection.
        /// </summary>
        public string SelectName
        {
            get { return GetSelectName(); }
        }

        /// <summary>
        /// Selects the subject of the message in the views.
        /// </summary>
        public virtual void Select()
        {
            DataEventPublisher.SelectionChanged(Subject);
        }

        /// <summary>
        /// Lets the repairer repair each recorded property and id of the subject.
        /// </summary>
        public virtual void Repair()
        {
            if (Repairer == null)
            {
                return;
            }
            for (int i = 0; i < invalidProperties.Count; i++)
            {
                Repairer.Repair(Subject, invalidProperties[i], ids[i]);
            }
        }

        public void ClearValidationResult()
        {
            invalidProperties.Clear();
            ids.Clear();
        }

        protected virtual string GetSelectName()
        {
            return Subject == null ? "" : Subject.ToString();
        }
    }
}
