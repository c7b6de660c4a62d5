using System;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// What of a control <see cref="BindSupport"/> ties to a property; the flags can be combined.
    /// </summary>
    [Flags]
    public enum BindingType
    {
        /// <summary>
        /// The editor shows and edits the property value: the checked state of a check box, the
        /// number of a spin edit, the choice of a combo box, the text of a text edit or label. The
        /// editor is enabled and visible as the property is.
        /// </summary>
        CheckBox = 1,

        /// <summary>
        /// The control's caption is the property's label.
        /// </summary>
        Text = 2,

        /// <summary>
        /// The control is enabled only while the property is enabled.
        /// </summary>
        Enabled = 4,

        /// <summary>
        /// The control is visible only while the property is visible.
        /// </summary>
        Visibility = 8,

        /// <summary>
        /// A group standing for the property (e.g. holding its radio buttons): shown and enabled as
        /// the property is.
        /// </summary>
        RadioGroup = Enabled | Visibility,

        /// <summary>
        /// The control is a binding scope of its own whose data object is the property value.
        /// </summary>
        DataSource = 16,

        /// <summary>
        /// The control is a property control that edits the property value as its selected object.
        /// </summary>
        SelectedObject = 32,

        /// <summary>
        /// The control is redrawn when the property changes.
        /// </summary>
        Update = 64,

        /// <summary>
        /// The control holding a bound control (e.g. the page of a table) is redrawn, with all it
        /// holds, when the property changes, e.g. when its list is replaced.
        /// </summary>
        ParentUpdate = 128
    }
}
