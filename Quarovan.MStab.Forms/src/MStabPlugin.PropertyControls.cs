using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;

namespace Quarovan.MStab.Forms
{
    public partial class MStabPlugin
    {
        /// <summary>
        /// Registers the property panel of the project, its identification, which the Description
        /// entries of the navigator and the project menu show.
        /// </summary>
        private void RegisterCustomPropertyControls()
        {
            PropertyControl projectControl = PropertyControlFactory<MStabProject>.GetPropertyControl();
            projectControl.Name = "Project";
            mainForm.DynamicPropertyControl.BuildPropertyControlTabsForType(typeof(MStabProject), projectControl);
        }
    }
}
