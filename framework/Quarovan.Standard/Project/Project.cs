using System;
using Quarovan.Standard.Attributes;

namespace Quarovan.Standard.Project
{
    /// <summary>
    /// The project a model belongs to, with the identification that reports show; saved with the
    /// model. All its properties are visible and editable unless a derived project says otherwise;
    /// changing them leaves calculation results valid.
    /// </summary>
    [Impact(Impact.None)]
    public class Project : IVisibleEnabled
    {
        public Project()
        {
            Title1 = string.Empty;
            Title2 = string.Empty;
            Title3 = string.Empty;
            ProjectID = string.Empty;
            DrawnBy = string.Empty;
            FieldNotes = string.Empty;
            DateTime = DateTime.Today;
        }

        public string Title1 { get; set; }

        public string Title2 { get; set; }

        public string Title3 { get; set; }

        public string ProjectID { get; set; }

        public DateTime DateTime { get; set; }

        public string DrawnBy { get; set; }

        public string FieldNotes { get; set; }

        public virtual bool IsVisible(string property)
        {
            return true;
        }

        public virtual bool IsEnabled(string property)
        {
            return true;
        }
    }
}
