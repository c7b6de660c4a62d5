using System.Windows.Forms;
using Quarovan.Stability.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.WTIStability;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Edits degrees of consolidation: for a selected matrix all of them, for a selected soil
    /// layer those it causes in the other layers (its column of the loaded model's matrix).
    /// </summary>
    public class DegreeOfConsolidationPropertyControl : UserControl, IPropertyControl
    {
        private readonly DegreeOfConsolidationMatrixControl matrixControl = new DegreeOfConsolidationMatrixControl { Dock = DockStyle.Fill };
        private DegreeofConsolidationMatrix loadedMatrix;
        private object selectedObject;
        private bool isVisible;

        public DegreeOfConsolidationPropertyControl()
        {
            Name = "Degree of consolidation";
            Controls.Add(matrixControl);
            DataEventPublisher.OnLoaded += OnLoaded;
        }

        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                selectedObject = value;
                var matrix = value as DegreeofConsolidationMatrix;
                int column = loadedMatrix != null ? loadedMatrix.Consolidators.IndexOf(value) : -1;
                isVisible = matrix != null || column >= 0;
                if (matrix != null)
                {
                    matrixControl.SetDataSource(matrix, true, -1);
                }
                else if (column >= 0)
                {
                    matrixControl.SetDataSource(loadedMatrix, false, column);
                }
            }
        }

        /// <summary>
        /// Shown for a matrix, and for a layer that consolidates other layers in the loaded model.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
        }

        private void OnLoaded(object sender, PublishEventArgs e)
        {
            var model = sender as StabilityModel;
            if (model != null)
            {
                loadedMatrix = model.ConsolidationMatrix;
            }
        }
    }
}
